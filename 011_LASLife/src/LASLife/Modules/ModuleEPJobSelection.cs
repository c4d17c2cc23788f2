/*
 * Presents a floating panel listing ATL blocks that can be placed into the current sequence. An
 * Add button appends the selected block, and an Insert button puts it after the job selected in a
 * RecordPatternControl. Construction creates an observer on server state nodes, then the controls,
 * then the list contents; observer updates for the block count or the current block ID rebuild the
 * list. BlockIDList mirrors the list box rows so that a selected row resolves to a block ID in
 * both click handlers. The UseInsertButton setter decides which button is shown.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;
using HWServerConnection;
using BRABETIX;
using LASLife.GUI;
using GUISubject;
using LASLife.Controls;

namespace LASLife.Modules
{
	public class ModuleEPJobSelection : LMSControlPanel
	{

		#region Components

		private IObserver m_Observer;
		// Controls

		private	LMSListBox m_ListBoxBlocks;

		private LMSButton m_ButtonAddSequence;
		private LMSButton m_ButtonInsertSequence;


		// Member variables
		protected ArrayList BlockIDList;

		/// <summary>
		/// Supplies the selected job whose index is looked up in CurrentSequenceList by the Insert
		/// handler.
		/// </summary>
		private LASLife.Controls.RecordPatternControl	m_AssociatedRecordPattern;






		#endregion

		#region Constructors and Disposing


		public ModuleEPJobSelection(LASLife.Controls.RecordPatternControl _AssociatedRecordPattern)
		{
			m_AssociatedRecordPattern	= _AssociatedRecordPattern;


			// creates an observer
			m_Observer = SubjectManager.CreateObserver("ModuleEPJobSelection");
			// Although several nodes are registered below, OnUpdateObserver reacts only to the
			// block list count and the current block ID.
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// observe GET counter of block list
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry);

			// observe the currently selected block in the block list
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Type);

			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID);


			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged);



			// The order matters: InitListboxItems fills m_ListBoxBlocks, which exists only after
			// CreateControls.
			InitControl();
			CreateControls();

			// init the block list
			InitListboxItems();

		}

		protected override void Dispose(bool disposing)
		{
			// Releases the observer created in the constructor, which has OnUpdateObserver
			// attached.
			if(m_Observer != null)
				m_Observer.Dispose();

			base.Dispose(disposing);
		}
		#endregion

		#region Initializing

		protected void InitControl() 
		{
			// the object name must be a unique identifier
			this.Name = "ModuleEPJobSelection";

			// the Text property is used as default caption
			this.Text = "Select Record Items";

			// to activate the the HelpClicked event a HelpIcon needs to be displayed
			this.HelpIcon = true;
			this.HelpClicked += new EventHandler(this_HelpClicked);

			// allows the module panel to be placed in a floating window.
			this.Floating = true;
		}

		private void this_HelpClicked(object sender, EventArgs e)
		{
			// The help ID is the panel Name, the unique identifier assigned in InitControl.
			GUISubjectNode.Instance.HelpID.Set(this.Name);
			m_Observer.Update();
		}

		protected void CreateControls()
		{
			CreateBlockListControls();
		}

		#region Create Block List

		protected void CreateBlockListControls()
		{
			m_ListBoxBlocks = new LMSListBox();

			m_ListBoxBlocks.Name = "m_ListBoxBlocks";
			m_ListBoxBlocks.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			m_ListBoxBlocks.Size = new Size(200, 250);
			m_ListBoxBlocks.ItemHeight = 18;
			m_ListBoxBlocks.VisibleItems = 12;
			m_ListBoxBlocks.SelectionMode = SelectionMode.One;
			// Keeping the list unsorted preserves the match between row positions and BlockIDList
			// entries that the click handlers depend on.
			m_ListBoxBlocks.Sorted = false;
			m_ListBoxBlocks.ScrollDownEnable = true;
			m_ListBoxBlocks.ScrollUpDownEnable = true;
			m_ListBoxBlocks.ShowScrollButtons = true;

			m_ListBoxBlocks.Location = new Point(10, 35);


			m_ButtonAddSequence						= new LMSButton();
			m_ButtonAddSequence.BackColor			= Color.FromArgb(212, 211, 204);
			m_ButtonAddSequence.FixAlignment		= true;
			m_ButtonAddSequence.FixButtonSize		= ButtonSize.big;			
			// The list's Right is 10 + 200 = 210, so the buttons sit at x 220, with Insert placed
			// 10 pixels below Add.
			m_ButtonAddSequence.Location			= new Point(m_ListBoxBlocks.Right + 10, 35);
			m_ButtonAddSequence.Name				= "m_ButtonAddSequence";
			m_ButtonAddSequence.Text				= "Add";
			m_ButtonAddSequence.Click				+= new EventHandler(m_ButtonAddSequence_Click);



			m_ButtonInsertSequence = new LMSButton();
			m_ButtonInsertSequence.BackColor			= Color.FromArgb(212, 211, 204);
			m_ButtonInsertSequence.FixAlignment		= true;
			m_ButtonInsertSequence.FixButtonSize		= ButtonSize.big;			
			m_ButtonInsertSequence.Location			= new Point(m_ListBoxBlocks.Right + 10, m_ButtonAddSequence.Bottom + 10);
			m_ButtonInsertSequence.Name				= "m_ButtonInsertSequence";
			m_ButtonInsertSequence.Text				= "Insert";
			m_ButtonInsertSequence.Click			+= new EventHandler(m_ButtonInsertSequence_Click);


			
			// calculate control size
			this.Size = new Size(m_ButtonAddSequence.Right + 10, 
				m_ListBoxBlocks.Bottom + 10);

			// The size set just above gives a height of 295 (35 + 250 + 10) and a width of Add's
			// Right plus 10.
			this.Controls.Add(m_ListBoxBlocks);
			this.Controls.Add(m_ButtonAddSequence);
			this.Controls.Add(m_ButtonInsertSequence);

		}




		#endregion


		private void RelocateControls()
		{

			if(m_ButtonInsertSequence.Visible)
			{
				// Moves the visible Insert button up to y 35, Add's slot, so it sits at the top
				// next to the list.
				m_ButtonInsertSequence.Location	= new Point(m_ListBoxBlocks.Right + 10, 35);
			}

		}
		#endregion

		#region ListBlocks

		/// <summary>
		/// Clears and refills the list each time, reading the block list and CurrentSequenceBlockID
		/// afresh, so repeated calls are expected.
		/// </summary>
		private void InitListboxItems()
		{
			m_ListBoxBlocks.Items.Clear();

			int count = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry.Get();


			ArrayList size = new ArrayList(count);
		
			// Recreated each rebuild with one block ID per list row in the same order.
			BlockIDList = new ArrayList();
			BlockIDList.Clear();

			uint selectedBlockID = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();


			// fill the listbox items
			foreach(ServerStateNode_ATL_BlockInfo blk in HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.BlockList)
			{
				uint   blockID			= (uint)blk.BlockID.Get();
				EATLBlockType blockType	= (EATLBlockType)blk.Type.Get();

				// Rows are kept only for blocks that are not the current sequence block, not macro
				// blocks, visible, and without camera settings. For example, four visible blocks,
				// one of them a macro, give three rows.
				if(selectedBlockID != blockID && blockType != EATLBlockType.eATL_SEQUENCE_MACRO && (bool)blk.IsVisible.Get()
					&& (bool)blk.ContainsCameraSetting.Get() == false)
				{
					// Row text and block ID are appended together, keeping the two collections
					// index-aligned.
					string string_ = (string)blk.Name.Get();
					m_ListBoxBlocks.Items.Add(string_);
					BlockIDList.Add(blockID);
				}
			}
			m_ListBoxBlocks.Size = new Size(200, 250);
	

		}

		/// <summary>
		/// Each of the two checks rebuilds the whole list, so an update that changes both rebuilds
		/// it twice.
		/// </summary>
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry))
			{
				InitListboxItems();
			}
	
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID))
			{
				InitListboxItems();
			}
		}
	
		#endregion

		#region Additional Callbacks

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

		}
		#endregion

		/// <summary>
		/// Sends an add command for the selected block only when CurrentSequenceBlockID is above 0;
		/// a value of 0 means no sequence exists, and a message is shown instead.
		/// </summary>
		private void m_ButtonAddSequence_Click(object sender, EventArgs e)
		{
			string string_ = (string)m_ListBoxBlocks.SelectedItem;
			if(string_ != null)
			{
				Command_ATL_Sequence_AddBlock cmd = new Command_ATL_Sequence_AddBlock();
				// Relies on row order matching BlockIDList to turn the selected row into a block
				// ID.
				cmd.BlockID = (uint)BlockIDList[m_ListBoxBlocks.SelectedIndex];

				uint currentSequenceBlockID = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
				if(currentSequenceBlockID > 0)
				{
					cmd.BlockIDOfSequence = currentSequenceBlockID;
					cmd.Do();
				}
				else
				{
					RALVONOMessageBox.Show("Sorry, first you must create a sequence!");
				}
			}
		}

		/// <summary>
		/// Needs a selected job in the record pattern, or it shows a message; with no block
		/// selected in the list it does nothing.
		/// </summary>
		private void m_ButtonInsertSequence_Click(object sender, EventArgs e)
		{
			if(m_AssociatedRecordPattern.SelectedIndex >=0)
			{
				string string_ = (string)m_ListBoxBlocks.SelectedItem;
				if(string_ != null)
				{
					if(m_ListBoxBlocks.SelectedIndex >=0)
					{
						Command_ATL_Sequence_InsertBlock cmd = new Command_ATL_Sequence_InsertBlock();
						cmd.BlockID = (uint)BlockIDList[m_ListBoxBlocks.SelectedIndex];

						// The record pattern's index is applied directly to CurrentSequenceList,
						// assuming both list the sequence entries in the same order.
						ServerStateNode_ATL_SequenceBlockInfo	blk = (ServerStateNode_ATL_SequenceBlockInfo)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[ m_AssociatedRecordPattern.SelectedIndex ];
						string string__ = (string)blk.Name.Get();

						// This element ID tells the command where the new block goes: directly
						// after that element.
						cmd.ElementAfterID = (uint)blk.ElementID.Get();
				

					
						cmd.BlockIDOfSequence = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();


						cmd.Do();
					}
				}
			}
			else
			{
				RALVONOMessageBox.Show("Please select a job in the current sequence !");
			}
		}

		/// <summary>
		/// Setting true shows only Insert and false shows only Add, and RelocateControls then moves
		/// Insert up into the top slot when Insert is the visible button.
		/// </summary>
		public bool UseInsertButton
		{
			set
			{
				m_ButtonInsertSequence.Visible = value;
				m_ButtonAddSequence.Visible = !value;
				RelocateControls();
			}
		}
	}
}
