/*
 * A floating panel that shows the server's acquisition blocks in a tree grouped by block type, and
 * lets the user add, insert or delete the selected blocks. The constructor registers an observer
 * on server state entries, builds the tree and two buttons, and then fills the tree. Observer
 * updates rebuild the tree when the block count or the current block ID changes. Both buttons are
 * enabled only while every selected node has a nonzero ID. The constructor's insert flag decides
 * whether the Add/Insert button inserts at the record index or appends to the current sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using MacroInterface;
using HWServerConnection;
using VelmeTro.GUI;
using SoftwarePatterns;
using BRABETIX;
using LASAF;

namespace LASLife.Modules
{
	public class ModuleJobSelection : LMSControlPanel
	{

		/// <summary>
		/// Created in the constructor, it raises UpdateEvent for the registered server entries;
		/// Dispose releases it.
		/// </summary>
		private readonly IObserver m_Observer;

		private LMSButton m_ButtonAddInsert;
		private LMSButton m_ButtonDelete;
		private LMSMultipleSelectTreeView m_TreeViewBlocks;
        /// <summary>
        /// Position in the current sequence list after which InsertBlock inserts; a negative or too
        /// large value makes InsertBlock append through AddBlock instead.
        /// </summary>
        private int m_RecordIndex;
		/// <summary>
		/// Chooses both the button label and whether its click inserts or appends.
		/// </summary>
		private bool m_bInsert;

		public bool InsertButtonClicked
		{
			get { return m_bInsert;   }
			set	{ m_bInsert = value;  }
		}

		public ModuleJobSelection(int RecordIndex, bool Insert)
		{
			LinkHelp("DLG_ldm_acquire_select_record_items.html");

            m_RecordIndex = RecordIndex;
            
			m_Observer = SubjectManager.CreateObserver("ModuleJobSelection");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Type);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged);
			// Must be set before CreateControls, because the button text is read from
			// InsertButtonClicked while the controls are built.
			m_bInsert = Insert;

			// Order matters: InitControl sets Height, which sizes the tree, and the tree must
			// exist before InitTreeViewItems fills it.
			InitControl();
			CreateControls();
			InitTreeViewItems();
		}

		protected override void Dispose( bool disposing )
		{
			if (m_Observer != null)
				((IDisposable) m_Observer).Dispose();
			 
			base.Dispose( disposing );
		}	
        
		protected void InitControl()
		{
			Name		        = "ModuleJobSelection";
			Text                = "Select Record Items";
			Floating            = true;
			Height              = 250;
		}

		protected void CreateControls()
		{
			CreateBlockListControls();
		}

		protected void CreateBlockListControls()
		{
			m_TreeViewBlocks = new LMSMultipleSelectTreeView();
			m_TreeViewBlocks.Name = "ExperimentTreeView";			
			m_TreeViewBlocks.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_TreeViewBlocks.Location = new Point(8, 30);
			// Sized from the panel's current Width and Height, so it depends on the Height set in
			// InitControl.
			m_TreeViewBlocks.Size = new Size(Width-16, Height-10);
			m_TreeViewBlocks.Scrollable = true;
			m_TreeViewBlocks.AfterSelect += new TreeViewEventHandler(OnTreeViewAfterSelect);

			m_ButtonAddInsert = new LMSButton();
			m_ButtonAddInsert.BackColor = Color.FromArgb(212, 211, 204);
			m_ButtonAddInsert.FixAlignment = true;
			m_ButtonAddInsert.FixButtonSize = ButtonSize.Wide;
			m_ButtonAddInsert.Location = new Point(m_TreeViewBlocks.Right + 10, Bottom - 60);
			m_ButtonAddInsert.Name = "m_ButtonAddSequence";
			m_ButtonAddInsert.Text = InsertButtonClicked ? "Insert" : "Add";
			m_ButtonAddInsert.Click += new EventHandler(m_ButtonAddInsertSequence_Click);
			// Both buttons start disabled until OnTreeViewAfterSelect sees a valid selection.
			m_ButtonAddInsert.Enabled = false;

			m_ButtonDelete = new LMSButton();
			m_ButtonDelete.BackColor = Color.FromArgb(212, 211, 204);
			m_ButtonDelete.FixAlignment = true;
			m_ButtonDelete.FixButtonSize = ButtonSize.Wide;
			m_ButtonDelete.Location = new Point(m_TreeViewBlocks.Right + 10, m_ButtonAddInsert.Bottom+10);
			m_ButtonDelete.Name = "m_ButtonDeleteRecord";
			m_ButtonDelete.Text = "Delete";
			m_ButtonDelete.Click += new EventHandler(ButtonDeleteRecord_Click);
			m_ButtonDelete.Enabled = false;

			// Grows the panel to hold the tree and the buttons, with a 10 pixel margin on the
			// right and bottom.
			Size = new Size(m_ButtonAddInsert.Right + 10, m_TreeViewBlocks.Bottom + 10);
			Controls.Add(m_TreeViewBlocks);
			Controls.Add(m_ButtonAddInsert);
			Controls.Add(m_ButtonDelete);

		}


		public EDataSource SystemType
		{
			get
			{
				// The server value is cast through uint before it is turned into the enum.
				return (EDataSource) (uint) ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
			}
		}


		private void InitTreeViewItems()
		{
			try
			{
				// Clearing first keeps repeated rebuilds from the observer from duplicating the
				// groups.
				m_TreeViewBlocks.Nodes.Clear();

				ArrayList arBase = new ArrayList();
				ArrayList arSequence = new ArrayList();
				ArrayList arPattern = new ArrayList();
				ArrayList arWait = new ArrayList();
				ArrayList arCalibrations = new ArrayList();

				List<ServerStateNode_ATL_BlockInfo> lBlockList = LDMHelper.GetFilteredBlockList(false);

				foreach (ServerStateNode_ATL_BlockInfo block in lBlockList)
				{
					EATLBlockType eType = (EATLBlockType) block.Type.Value;
					switch (eType)
					{
					    case EATLBlockType.eATLBlockSimple:        arBase.Add(new JobNode((string) block.Name.Get(),  block.BlockID.Value));         break;
					    case EATLBlockType.eATLBlockSequence:    arSequence.Add(new JobNode((string) block.Name.Get(),  block.BlockID.Value));     break;
					    case EATLBlockType.Pattern:     arPattern.Add(new JobNode((string) block.Name.Get(),  block.BlockID.Value));      break;
					    case EATLBlockType.eATLBlockPause:        arWait.Add(new JobNode((string) block.Name.Get(),  block.BlockID.Value));         break;
					    case EATLBlockType.Calibration: arCalibrations.Add(new JobNode((string) block.Name.Get(),  block.BlockID.Value));  break;

					    // UserScan blocks are listed under Jobs only when ATLMode equals 100;
					    // otherwise they are left out.
					    case EATLBlockType.UserScan:
							// Add the UserScans to the Base list so the user can create batch jobs with them
							if ( ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == 100)
							{
								arBase.Add(new JobNode((string) block.Name.Get(),  block.BlockID.Value));
							} break;

					    // Definition blocks, and any type not named in the switch, do not appear
					    // in the tree.
					    case EATLBlockType.Definition: break;
					}
				}

				// Jobs, Patterns and Pauses are always added, even when empty. Seq.Jobs appears
				// only on confocal systems, and Calibrations only when both the confocal and STED
				// flags are true.
				m_TreeViewBlocks.Nodes.Add(new JobNode("Jobs", arBase));
                if(SystemType == EDataSource.eDataSourceConfocal)
				    m_TreeViewBlocks.Nodes.Add(new JobNode("Seq.Jobs", arSequence));
				m_TreeViewBlocks.Nodes.Add(new JobNode("Patterns", arPattern));
				m_TreeViewBlocks.Nodes.Add(new JobNode("Pauses", arWait));
				if (ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Value && ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoSTED.Value)
				{
					m_TreeViewBlocks.Nodes.Add(new JobNode("Calibrations", arCalibrations));
				}

				m_TreeViewBlocks.ExpandAll();
			}
			catch (Exception ex)
			{
				// A failure part way through is only traced, so the tree may be left partly
				// filled.
				DebugTracer dt = new DebugTracer();
				dt.Write(ex);
				dt.Trace();
			}
		}
        
		/// <summary>
		/// Returns false for an empty selection or if any selected node is null or has ID 0. For
		/// example, selected IDs 5 and 0 give false, while 5 and 7 give true.
		/// </summary>
		private bool ValidSelection()
		{
			if (m_TreeViewBlocks.Selections.Count > 0) 
			{
				foreach (JobNode jobnode in m_TreeViewBlocks.Selections) 
				{
					if (jobnode == null || jobnode.ID == 0)	
						return false;
				}
				return true;
			}
			return false;
		}


		private void OnTreeViewAfterSelect(Object sender, TreeViewEventArgs e)
		{
			// Add/Insert and Delete always share one enabled state.
			m_ButtonAddInsert.Enabled = m_ButtonDelete.Enabled = ValidSelection();

		}



		/// <summary>
		/// Only the block count and the current block ID trigger a rebuild here. If both changed,
		/// the tree is rebuilt twice.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e) 
		{
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry))
			{
				InitTreeViewItems();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID))
			{
				InitTreeViewItems();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
		}



		/// <summary>
		/// Appends to the sequence whose block ID is read from the server. If that ID is 0, no
		/// command is sent and a message is shown, once for each selected node.
		/// </summary>
		protected void AddBlock(uint nID)
		{
			Command_ATL_Sequence_AddBlock newCmd = new Command_ATL_Sequence_AddBlock();
			newCmd.BlockID = nID;
			uint nCurSequenceID = (uint) ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
			if (nCurSequenceID > 0)
			{

				newCmd.BlockIDOfSequence = nCurSequenceID;
				newCmd.Do();					
			}
			else // error message
			{
				RALVONOMessageBox.Show("Sorry, first you must create a sequence!");
			}
		}

		/// <summary>
		/// Sends the delete command at once; the Yes/No confirmation is in
		/// ButtonDeleteRecord_Click.
		/// </summary>
		protected void DeleteBlock(uint nID)
		{
			Command_ATL_Block_Delete newCmd = new Command_ATL_Block_Delete();
			newCmd.ID = nID;
			newCmd.Do();					
		}

		protected void InsertBlock(uint nID)
		{
			try
			{
				// With 5 entries in the sequence, index 2 inserts after the element at index 2,
				// using that element's ElementID. Index 5 or -1 appends through AddBlock instead.
				if (m_RecordIndex >= 0 && m_RecordIndex < ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count)
				{
					Command_ATL_Sequence_InsertBlock newCmd = new Command_ATL_Sequence_InsertBlock();
					newCmd.BlockID = nID;
					ServerStateNode_ATL_SequenceBlockInfo curSequenceElementInfo = (ServerStateNode_ATL_SequenceBlockInfo) ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_RecordIndex];
					newCmd.ElementAfterID = (uint) (curSequenceElementInfo.ElementID.Get());
					newCmd.BlockIDOfSequence = 
                        (uint) ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
					newCmd.Do();					
				}
				else
				{
					AddBlock(nID);
				}
			}
			catch (Exception ex)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(ex);
				dt.Trace();
			}
		}
       
		/// <summary>
		/// Each selected node gets its own server command, issued in the order of the selection.
		/// </summary>
		private void m_ButtonAddInsertSequence_Click(object sender, EventArgs e)
		{
			if (InsertButtonClicked)
			{
				foreach (JobNode jobnode in m_TreeViewBlocks.Selections) 
				{
					InsertBlock(jobnode.ID);
				}
			}
			else
			{
				foreach (JobNode jobnode in m_TreeViewBlocks.Selections) 
				{
					AddBlock(jobnode.ID);
				}
			}
		}

		/// <summary>
		/// A negative record index shows a message instead of inserting anything; any index of 0 or
		/// more goes on to InsertBlock's own range check.
		/// </summary>
		private void m_ButtonInsertSequence_Click(object sender, EventArgs e)
		{
			if ( m_RecordIndex >= 0 )
			{
				foreach (JobNode jobnode in m_TreeViewBlocks.Selections) 
				{
					InsertBlock(jobnode.ID);
				}
			}
			else
			{
				// Tell the user that he must select a job from the current sequence
				RALVONOMessageBox.Show("Please select a job in the current sequence !");
			}
		}

		private void ButtonDeleteRecord_Click(object sender, EventArgs e)
		{
			// Deletes only after the user answers Yes, and then sends one delete command for each
			// selected node.
			if (RALVONOMessageBox.Show("Delete selected Item(s) ?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				foreach (JobNode jobnode in m_TreeViewBlocks.Selections) 
				{
					DeleteBlock(jobnode.ID);
				}
			}
		}



	}
}
