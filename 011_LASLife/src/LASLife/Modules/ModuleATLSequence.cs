/*
 * Provides the panel for building an acquisition sequence. It shows a list box of available
 * blocks, a SequenceControl strip for the current sequence, and buttons and toolbars to add,
 * insert, remove, pause, load, save and set triggers. The handlers do not change the sequence list
 * themselves. Each one fills a Command_ATL_* object from the server-state tree under
 * ServerStateNode_Root.Instance.Acquire.ATL and calls Do(). The display is rebuilt in
 * OnUpdateObserver when the observer created in the constructor reports that a registered entry
 * changed. InitListboxItems keeps the list box and BlockIDList in step, and InitSequenceItems
 * turns each sequence element into one to three SequenceItem entries.
 */
namespace LASLife.Modules
{
    using Controls;
    using CommonDataStructures;
    using Forms;
    using GUI;
    using GUISubject;
    using HWServerConnection;
    using VelmeTro.Collections;
    using VelmeTro.General;
    using VelmeTro.GUI;
    using VelmeTro.SubControls;
    using ResLibrary;
    using SoftwarePatterns;
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using BRABETIX;
    #pragma warning disable CS0219

    /// <summary>
    /// Panel that edits the current ATL sequence. Its state is split between the server-state tree,
    /// which is read on every refresh, and the child controls, which are rebuilt from that tree.
    /// </summary>
    public class ModuleATLSequence : LMSControlPanel
    {     
        #region Member Variablen

        /// <summary>
        /// Watches the per-element entries of the current sequence list. RegisterListEntries
        /// refills it, and OnUpdateObserver asks it whether any of those entries changed.
        /// </summary>
        private SubjectEntryListHelper m_ListEntryObserver;

        /// <summary>
        /// Shared GUI subject node; only its HelpID entry is used, in Panel_HelpClicked.
        /// </summary>
        private GUISubjectNode m_GUISubject;
        /// <summary>
        /// The single observer for this panel. All fixed entries are registered on it in the
        /// constructor, and its UpdateEvent drives OnUpdateObserver. It is set to null in Dispose.
        /// </summary>
        private IObserver m_Observer = null;

        private LMSListBox m_ListBoxBlocks;
        private LMSButton m_ButtonAddSequence;
        private LMSButton m_ButtonInsertSequence;
        private LMSButton m_ButtonRemoveSequence;
        private RALVONOFrameLabel m_FrameLabelTrigger;
        private RALVONOFrameLabel m_FrameLabelLoopPause;
        private RALVONOFrameLabel m_FrameLabelLoadSave;
        private LMSToolBar m_ToolBarTriggerIn;
        private LMSToolBar m_ToolBarLoopPause;
        /// <summary>
        /// Strip that shows the current sequence. Its SelectedIndex is used by the handlers to
        /// index CurrentSequenceList, and its SelectedID is kept across rebuilds.
        /// </summary>
        private SequenceControl m_SequenceControl;

        /// <summary>
        /// Holds the block IDs in the same order as the items in m_ListBoxBlocks. A list-box index
        /// is turned into a block ID through this list, so the two must be filled together.
        /// </summary>
        protected ArrayList BlockIDList;
        protected ArrayList m_TriggerIcons;
        protected LMSButton ButtonLoad;
        protected LMSButton ButtonSave;
        protected LMSButton ButtonSaveExp;

        #endregion

        #region Constructor
        /// <summary>
        /// The construction order matters. The observer and its registrations come first, then the
        /// controls, because later steps read positions of earlier controls. The items are filled
        /// last, once both the list box and the sequence control exist.
        /// </summary>
        public ModuleATLSequence()
        {                                  
            // Singleton node, used here only to publish the help ID.
            m_GUISubject = GUISubjectNode.Instance;

            // The name given here is what Panel_HelpClicked later writes into the help ID entry.
            m_Observer = SubjectManager.CreateObserver("ModuleATLSequence");
            m_ListEntryObserver = new SubjectEntryListHelper(m_Observer);
            // Every change to a registered entry arrives through this one handler.
            // OnUpdateObserver then sorts out which entries changed.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);

            // These entries control the block list, the current block and the sequence list. Each
            // one is checked by name in OnUpdateObserver.
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name); 
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Type);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry);

            // CurrentSequenceEntryChanged is treated as a flag. OnUpdateObserver resets it to
            // false after reacting, so the next Set(true) counts as a change again.
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerIn);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerOut);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerInArray);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerOutArray);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentRunningElementID);

            // Sets the panel's own properties before any child control is added.
            InitControl();

            // Builds the list box and the Add, Insert and Remove buttons. It must run before
            // CreateLoadSaveDataControls, which places the Load and Save Macro buttons beside the
            // Add and Insert buttons.
            CreateBlockListControls();
            CreateTriggerInControls();
            CreateLoadSaveDataControls();
            CreateLoopPauseControls();

            // Placed relative to m_ListBoxBlocks.Bottom, so it must follow
            // CreateBlockListControls.
            CreateSequenceControl();

            // Fills the panel from the current server state once. From then on only the observer
            // triggers refreshes.
            InitListboxItems();
            InitSequenceItems();

            // Seeds m_ListEntryObserver with the entries of the elements present now.
            // OnUpdateObserver refills it whenever the element count changes.
            RegisterListEntries();

            HelpIcon = true;
            HelpClicked += new System.EventHandler(this.Panel_HelpClicked);


        }

        #endregion
        #region Event Handling
        /// <summary>
        /// Writes this panel's observer name into the global HelpID entry, then calls
        /// m_Observer.Update(). OnUpdateObserver uses the same Set-then-Update order for the
        /// sequence-changed flag.
        /// </summary>
        private void Panel_HelpClicked(object sender, EventArgs e)
        {
            ISubjectEntry helpid = m_GUISubject.HelpID;
            helpid.Set(m_Observer.Name);
            m_Observer.Update();
        }
        /// <summary>
        /// Disposes the observer only on the managed path. Nulling it means a second Dispose call
        /// skips it, and the base class then releases the controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Release the form's resources.
            if( disposing )
            {
                // Guards against disposing the observer twice.
                if(null != m_Observer)
                {
                    m_Observer.Dispose();
                    m_Observer = null;
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Each branch checks one registered entry and rebuilds only what depends on it, so several
        /// branches can run in one call. For example, a change of CurrentBlock.BlockID rebuilds
        /// both the list box and the sequence strip.
        /// </summary>
        private void OnUpdateObserver(Object sender, EventArgs e)
        {
            // The list box is filled from BlockList, so it is rebuilt when the number of blocks
            // changes.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry))
            {
                this.InitListboxItems();
            }
            // When the element count changes, the set of per-element entries is no longer valid,
            // so they are registered again after the rebuild. Otherwise the helper is asked only
            // whether any already-tracked entry changed.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry))
            {
                this.InitSequenceItems();
                RegisterListEntries();

            }
            else
            {
                // This catches edits to single elements, such as a new pause time or trigger, that
                // leave the element count unchanged.
                if (m_ListEntryObserver.HasOneEntryChanged())
                {
                    InitSequenceItems();
                }
            }
            // Only the highlight of the running element is updated here, without rebuilding the
            // items.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentRunningElementID))
            {
                m_SequenceControl.CurrentScanElementID = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentRunningElementID.Value;
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID))
            {
                this.InitListboxItems();
                this.InitSequenceItems();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID))
            {
                this.InitSequenceItems();
            }
            // The flag is reset first and Update is called after the rebuild. Without the reset, a
            // later Set(true) would not show up as a change.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged))
            {
                // Writing false here is itself a change to a registered entry, so the observer may
                // raise UpdateEvent again and re-enter this handler.
                ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged.Set(false);

                this.InitSequenceItems();
                m_Observer.Update();
            }
            if ((m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerIn)) ||
                (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerOut)) ||
                (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerInArray)) ||
                (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerOutArray)))
            {
            }
        }
        /// <summary>
        /// Collects fifteen entries from each element of the current sequence and hands the whole
        /// list to m_ListEntryObserver, which replaces whatever it watched before. With 3 elements,
        /// 45 entries are passed.
        /// </summary>
        private void RegisterListEntries()
        {
            ArrayList ListOfEntries = new ArrayList();
            // The list is enumerated live, so the entries reflect the elements present at this
            // moment.
            foreach (ServerStateNode_ATL_SequenceBlockInfo item in ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList)
            {
                ListOfEntries.Add(item.PauseTime);
                ListOfEntries.Add(item.Name);
                ListOfEntries.Add(item.CanDoFrameSyncTriggerIn);
                ListOfEntries.Add(item.CanDoFrameSyncTriggerOut);
                ListOfEntries.Add(item.ElementID);
                ListOfEntries.Add(item.IsVisible);
                ListOfEntries.Add(item.LoopCount);
                ListOfEntries.Add(item.LoopToNextElementID);
                ListOfEntries.Add(item.OutTriggerOnDelay);
                ListOfEntries.Add(item.OutTriggerOnEnd);
                ListOfEntries.Add(item.OutTriggerOnStart);
                ListOfEntries.Add(item.TriggerIn);
                ListOfEntries.Add(item.TriggerOut);
                ListOfEntries.Add(item.RemainingLoopCount);
                ListOfEntries.Add(item.OutTriggerOnEnd_Description);
            }
            // Hands over the complete new list in one call rather than adding entries one by one.
            m_ListEntryObserver.UpdateEntryList(ListOfEntries);
        }

        /// <summary>
        /// Opens an input form for the pause time of the element at the double-clicked index, then
        /// sends the new value for that element to the server.
        /// </summary>
        private void m_SequenceControl_PauseDoubleClicked(object sender, EventArgs e)
        {
            PauseDoubleClickArgs arg = (PauseDoubleClickArgs)e;
            ServerStateNode_ATL_SequenceBlockInfo seqItem = (ServerStateNode_ATL_SequenceBlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[arg.Index];
            FormValueInput form = new FormValueInput();

            form.Unit = "s";
            form.Caption = "Time to wait";
            // The value is formatted with ParameterSafeArchive.Culture and read back with the same
            // culture. This keeps the decimal separator consistent between display and parse.
            form.Value   = System.Convert.ToString(seqItem.PauseTime.Get(), ParameterSafeArchive.Culture);

            form.StartPosition = FormStartPosition.CenterScreen;
            // Nothing is sent if the user cancels the form.
            if (DialogResult.OK == form.ShowDialog())
            {
                Command_ATL_Sequence_SetWaitTimeForElement command = new Command_ATL_Sequence_SetWaitTimeForElement();
                command.BlockIDOfSequence = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                // The count check guards the case where the sequence list has been emptied.
                int nCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count; 
                if (nCount > 0)
                {
                    try
                    {
                        command.ElementID = seqItem.ElementID.Get();
                        command.WaitTime = System.Convert.ToDouble(form.Value, ParameterSafeArchive.Culture);
                        command.Do();
                    }
                    catch (System.Exception ex)
                    {
                        // The exception is traced, and then the user sees its message together
                        // with a hint about the input format.
                        DebugTracer tracer = new DebugTracer();
                        tracer.Write(ex);
                        tracer.Trace();
                        RALVONOMessageBox.Show("Cannot set the Wait Time. Please check input format.\r\n" + "Details: " + ex.Message); 
                    }
                    // The displayed label is set straight from the typed text plus " s". It does
                    // not wait for the server to report the new PauseTime.
                    m_SequenceControl.SetPauseTime(arg.Index, form.Value + " s");
                }
            }
        }
        /// <summary>
        /// Appends the selected block to the end of the current sequence. A sequence block ID of 0
        /// is treated as "no sequence exists yet".
        /// </summary>
        private void m_ButtonAddSequence_Click(object sender, EventArgs e)
        {
            string item = (string) m_ListBoxBlocks.SelectedItem;
            if (null != item)
            {
                Command_ATL_Sequence_AddBlock command = new Command_ATL_Sequence_AddBlock();
                // SelectedIndex maps to BlockIDList because both were filled in the same order and
                // the list box is not sorted.
                command.BlockID = (uint) BlockIDList[m_ListBoxBlocks.SelectedIndex];

                uint blockIDOfSequence = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                // The block ID is unsigned, so this accepts every non-zero ID.
                if (0 < blockIDOfSequence)
                {
                    command.BlockIDOfSequence = blockIDOfSequence;
                    command.Do();                    
                }
                else
                {
                    RALVONOMessageBox.Show("Sorry, first you must create a sequence!");
                }
            }
        }

        /// <summary>
        /// Inserts the selected block after the selected sequence element. Both a sequence
        /// selection and a list-box selection are required.
        /// </summary>
        private void m_ButtonInsertSequence_Click(object sender, EventArgs e)
        {
            if (0 <= m_SequenceControl.SelectedIndex)
            {
                string item = (string) m_ListBoxBlocks.SelectedItem;
                if ((null != item) && (0 <= m_ListBoxBlocks.SelectedIndex))
                {
                    // The block to insert is resolved through BlockIDList, as in the Add handler.
                    Command_ATL_Sequence_InsertBlock command = new Command_ATL_Sequence_InsertBlock();
                    command.BlockID = (uint) BlockIDList[m_ListBoxBlocks.SelectedIndex];
                    ServerStateNode_ATL_SequenceBlockInfo seqItem = (ServerStateNode_ATL_SequenceBlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_SequenceControl.SelectedIndex];
                    string nameAfter = seqItem.Name.Get();
                    // The new element is placed after the element at the selected strip index,
                    // identified by its ElementID.
                    command.ElementAfterID = seqItem.ElementID.Get();
                    command.BlockIDOfSequence = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                    command.Do();
                }
            }
            else
            {
                RALVONOMessageBox.Show("Please select a job in the current sequence !");
            }
        }        

        /// <summary>
        /// Removes the selected element from the current sequence by its ElementID.
        /// </summary>
        private void m_ButtonRemoveSequence_Click(object sender, EventArgs e)
        {
            if (0 <= m_SequenceControl.SelectedIndex)
            {
                Command_ATL_Sequence_RemoveElement command = new Command_ATL_Sequence_RemoveElement();
                command.BlockIDOfSequence = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                int nCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count; 
                if (nCount > 0)
                {
                    ServerStateNode_ATL_SequenceBlockInfo seqItem = (ServerStateNode_ATL_SequenceBlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_SequenceControl.SelectedIndex];
                    command.ElementID = seqItem.ElementID.Get();
                    command.Do();
                }
            }
            else
            {
                RALVONOMessageBox.Show("Please select a job in the current sequence !");
            }
        }

        /// <summary>
        /// Creates a new pause block after the selected element in the current sequence. The Pause
        /// toolbar button uses this handler.
        /// </summary>
        private void btnPause_Click(object sender, EventArgs e)
        {
            if (0 <= m_SequenceControl.SelectedIndex)
            {
                Command_ATL_Sequence_InsertAndCreateBlock command = new Command_ATL_Sequence_InsertAndCreateBlock();
                command.BlockIDOfSequence = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                int nCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count; 
                if (nCount > 0)
                {
                    ServerStateNode_ATL_SequenceBlockInfo seqItem = (ServerStateNode_ATL_SequenceBlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_SequenceControl.SelectedIndex];
                    command.ElementAfterID = seqItem.ElementID.Get();
                    // The block type is what makes the new block a pause.
                    command.BlockType = (uint) BRABETIX.EATLBlockType.eATLBlockPause;
                    command.Do();
                }
            }
            else
            {
                RALVONOMessageBox.Show("Please select a job in the current sequence !");
            }
        }
        /// <summary>
        /// The Loop toolbar button opens a modal dialog and sends no command itself.
        /// </summary>
        private void btnLoop_Click(object sender, EventArgs e)
        {
            FormATLDebugSequenceDialog dlg = new FormATLDebugSequenceDialog();
            dlg.StartPosition = FormStartPosition.CenterScreen;
            dlg.ShowDialog();
        }
        /// <summary>
        /// Chooses a trigger settings panel from the data source and the selected element's type.
        /// For confocal, a pause opens the pause trigger panel and other non-macro elements open
        /// the job trigger panel. For camera, only elements that are neither pause nor macro open
        /// the widefield panel. Macro elements get no panel.
        /// </summary>
        private void m_ToolBarTriggerIn_ButtonClick(object sender, EventArgs e)
        {
            if (0 <= m_SequenceControl.SelectedIndex)
            {
                int nCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count; 
                if (nCount > 0)
                {
                    ServerStateNode_ATL_SequenceBlockInfo seqItem = (ServerStateNode_ATL_SequenceBlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_SequenceControl.SelectedIndex];
                    // The data source is read at click time, so switching source changes which
                    // panel opens.
                    EDataSource dataSource = (EDataSource)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
                    if (EDataSource.eDataSourceConfocal == dataSource)
                    {
                        // A macro element falls through both branches and opens nothing.
                        if (EATLBlockType.eATLBlockPause == (EATLBlockType) seqItem.Type.Get())
                        {
                            ModuleEPPauseTriggerSettings dlg = new ModuleEPPauseTriggerSettings(seqItem);
                            dlg.FloatPanel(MainFrame.Instance, true);
                        }
                        else if (EATLBlockType.eATL_SEQUENCE_MACRO != (EATLBlockType) seqItem.Type.Get())
                        {
                            ModuleEPJobTriggerSettings dlg = new ModuleEPJobTriggerSettings(seqItem);
                            dlg.FloatPanel(MainFrame.Instance, true);                            
                        }
                    }
                    // This is a separate check, not an else branch. The two data-source values are
                    // distinct, so at most one panel opens.
                    if (EDataSource.eDataSourceCamera == dataSource)
                    {
                        if ((EATLBlockType.eATL_SEQUENCE_MACRO != (EATLBlockType) seqItem.Type.Get()) &&
                            (EATLBlockType.eATLBlockPause != (EATLBlockType) seqItem.Type.Get()))
                        {
                            ModuleWidefieldTriggers dlg = new ModuleWidefieldTriggers(seqItem);
                            dlg.FloatPanel(MainFrame.Instance, true);
                        }
                    }
                }
            }
            else
            {
                RALVONOMessageBox.Show("Please select a lapse or a pause in the current sequence !");
            }

        }
        /// <summary>
        /// Loads a job, macro or record pattern file into the current sequence. Any exception,
        /// including one from the command, is traced and written to the console without a message
        /// box.
        /// </summary>
        private void ButtonLoad_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckPathExists = true;
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            dlg.InitialDirectory = AppEnvironment.GetUserSettingsPath();
            // One filter entry that accepts all three extensions.
            dlg.Filter = "LDM files(*.lrp & *.ljb & *.seq)|*.lrp; *.ljb; *.seq";
            try
            {
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    Command_ATL_Block_Load_From_XML command = new Command_ATL_Block_Load_From_XML();

                    command.ID = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                    command.FileName = dlg.FileName;
                    // 1u selects creating a new instance rather than replacing the existing one.
                    command.CreateNewInstedOfReplace = 1u;

                    command.Do();
                }
            }
            catch (System.Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                System.Console.WriteLine("Exception :" + ex.Message) ;
            }            
        }
         /// <summary>
         /// Saves a block as a .ljb file. The save goes ahead only when an element of the sequence
         /// is selected, but the ID sent is the current block's ID, not the selected element's.
         /// </summary>
         private void ButtonSave_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.CheckPathExists = true;
            dlg.InitialDirectory = AppEnvironment.GetUserSettingsPath();
            dlg.Filter = "lapse files (*.ljb)|*.ljb";
            dlg.OverwritePrompt = true;
            try 
            {
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    // The check comes after the file dialog, so the user picks a name before being
                    // told nothing is selected.
                    if (0 <= m_SequenceControl.SelectedIndex)
                    {
                            Command_ATL_Block_Save_From_XML command = new Command_ATL_Block_Save_From_XML();
                            
                            // CurrentBlock.BlockID is one of the entries registered on the
                            // observer.
                            command.ID = ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
                            command.FileName = dlg.FileName;
                    
                            command.Do();     
                    }
                    else
                    {
                        RALVONOMessageBox.Show("Can't save, no lapse is selected.");
                    }
                }
            }
            catch (System.Exception ex)
            {                
                DebugSystem.Trace(ex.ToString());
                System.Console.WriteLine("Exception :" + ex.Message) ;
            }            
        }
        
        /// <summary>
        /// Saves the whole current sequence block as a .lrp file. No sequence selection is needed.
        /// </summary>
        private void ButtonSaveExp_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.CheckPathExists = true;
            dlg.InitialDirectory = AppEnvironment.GetUserSettingsPath();
            dlg.Filter = "record pattern files (*.lrp)|*.lrp";
            try 
            {
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    Command_ATL_Block_Save_From_XML command = new Command_ATL_Block_Save_From_XML();
                            
                    // Uses the sequence's own block ID, unlike ButtonSave_Click, which uses the
                    // current block.
                    command.ID = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                    command.FileName = dlg.FileName;
                    
                    command.Do();     
                }
            }
            catch (System.Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message) ;
            }            
        }
       
        private void m_SequenceControl_MouseUp(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// Sends the newly selected element to the server as the current selection. The block is
        /// not activated, then the trigger toolbar is enabled to match the selection.
        /// </summary>
        private void m_SequenceControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            uint bIDSeq = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
            ServerStateNode_ATL_SequenceBlockInfo seqItem = (ServerStateNode_ATL_SequenceBlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_SequenceControl.SelectedIndex];

            // Prepare the command.
            Command_ATL_Sequence_SetCurrentSelectedElementID command = new Command_ATL_Sequence_SetCurrentSelectedElementID();
            
            // Just send the Command with the new sequence Position
            command.BlockIDOfSequence = bIDSeq;
            command.ElementID = seqItem.ElementID.Get();
            // True keeps the selection from also activating the element's block.
            command.DoNotActivateBlockFromElement = true;
            
            command.Do();

            // The trigger toolbar starts disabled in CreateTriggerInControls and is usable only
            // while an element is selected.
            if (0 <= m_SequenceControl.SelectedIndex)
            {
                m_ToolBarTriggerIn.Enabled = true;
            }
            else
            {
                m_ToolBarTriggerIn.Enabled = false;
            }
        }
        #endregion  
        #region Overrided Methodes        
        /// <summary>
        /// Stretches the sequence strip to the panel width and pins the Loop/Pause frame to the
        /// right. The trigger frame is then placed relative to the Loop/Pause frame.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);

            // Leaves 5 pixels on each side, matching the strip's X location of 5. The height here
            // is 150, replacing the 75 set in CreateSequenceControl.
            m_SequenceControl.Size     = new System.Drawing.Size(Width-10, 150);
            m_FrameLabelLoopPause.Location = new System.Drawing.Point(Right-20-m_FrameLabelLoopPause.Width, 20);

            // Must run after the Loop/Pause frame has moved, because the trigger frame is placed
            // from its Left.
            RelocateTriggerControls();
        }
        #endregion

        #region Methodes
        /// <summary>
        /// Sets the panel's own properties; called first in the constructor.
        /// </summary>
        protected void InitControl()
        {
            // Set the properties
            this.CaptionLine = false;
            this.Text = "";
            this.Name = "ModuleATLAcquisition";
            // Anchoring to all four sides makes the panel resize with its parent, which drives
            // OnResize.
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        /// <summary>
        /// Creates the block list box and stacks the Add, Insert and Remove buttons 10 pixels to
        /// its right, each 10 pixels below the previous one.
        /// </summary>
        protected void CreateBlockListControls()
        {    
            m_ListBoxBlocks = new LMSListBox();
            m_ListBoxBlocks.Name = "m_ListBoxBlocks";
            m_ListBoxBlocks.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_ListBoxBlocks.ItemHeight = 18;
            m_ListBoxBlocks.VisibleItems = 10;
            m_ListBoxBlocks.SelectionMode = SelectionMode.One;
            m_ListBoxBlocks.Sorted = false;
            m_ListBoxBlocks.Location = new System.Drawing.Point(20, 20);
            // Fixed size and top-left anchor, so the list box does not grow on resize.
            m_ListBoxBlocks.Size = new System.Drawing.Size(200, 250);

            m_ButtonAddSequence = new LMSButton();
            m_ButtonAddSequence.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));                                       
            m_ButtonAddSequence.FixAlignment = true;
			m_ButtonAddSequence.FixButtonSize = VelmeTro.GUI.ButtonSize.Width1;
            // Position depends on the list box's Right, so the list box must be sized first.
            m_ButtonAddSequence.Location = new System.Drawing.Point(m_ListBoxBlocks.Right+10,20);
            m_ButtonAddSequence.Name = "m_ButtonAddSequence";
            m_ButtonAddSequence.Text = "Add";
            m_ButtonAddSequence.Click += new System.EventHandler(this.m_ButtonAddSequence_Click);

            m_ButtonInsertSequence = new LMSButton();
            m_ButtonInsertSequence.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));                                       
            m_ButtonInsertSequence.FixAlignment = true;
			m_ButtonInsertSequence.FixButtonSize = VelmeTro.GUI.ButtonSize.Width1;
            m_ButtonInsertSequence.Location = new System.Drawing.Point(m_ListBoxBlocks.Right+10, m_ButtonAddSequence.Bottom+10);
            m_ButtonInsertSequence.Name = "m_ButtonInsertSequence";
            m_ButtonInsertSequence.Text = "Insert";
            m_ButtonInsertSequence.Click += new System.EventHandler(this.m_ButtonInsertSequence_Click);

            m_ButtonRemoveSequence = new LMSButton();
            m_ButtonRemoveSequence.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));                                       
            m_ButtonRemoveSequence.FixAlignment = true;
			m_ButtonRemoveSequence.FixButtonSize = VelmeTro.GUI.ButtonSize.Width1;
            m_ButtonRemoveSequence.Location = new System.Drawing.Point(m_ListBoxBlocks.Right+10,m_ButtonInsertSequence.Bottom+10);
            m_ButtonRemoveSequence.Name = "m_ButtonRemoveSequence";
            m_ButtonRemoveSequence.Text = "Remove";
            m_ButtonRemoveSequence.Click += new System.EventHandler(this.m_ButtonRemoveSequence_Click);

            this.Controls.Add(m_ListBoxBlocks);
            this.Controls.Add(m_ButtonAddSequence);
            this.Controls.Add(m_ButtonInsertSequence);
            this.Controls.Add(m_ButtonRemoveSequence);
        }
        /// <summary>
        /// Builds the "Trigger Settings" frame around a one-button toolbar. The frame's final
        /// position and width are set later by RelocateTriggerControls.
        /// </summary>
        protected void CreateTriggerInControls()
        {
            m_FrameLabelTrigger = new RALVONOFrameLabel();
            m_FrameLabelTrigger.Name = "m_FrameLabelTrigger";
            m_FrameLabelTrigger.Text = "Trigger Settings";
            m_FrameLabelTrigger.Size = new Size(140,100);

            m_ToolBarTriggerIn = new LMSToolBar();
            m_ToolBarTriggerIn.DarkShadow = true;
            m_ToolBarTriggerIn.Name = "m_ToolBarTriggerIn";
            m_ToolBarTriggerIn.Font = FontHelper.GetUnivers57Font( 8.0f, FontStyle.Bold );
            m_ToolBarTriggerIn.Size = new Size(112,37);
            m_ToolBarTriggerIn.Location = new Point(14,35);
            m_ToolBarTriggerIn.Columns = 1;
            m_ToolBarTriggerIn.Rows = 1;
            // Starts disabled until a sequence element is selected, see
            // m_SequenceControl_SelectedIndexChanged.
            m_ToolBarTriggerIn.Enabled = false;
            
            m_ToolBarTriggerIn.ButtonClick += new System.EventHandler(this.m_ToolBarTriggerIn_ButtonClick);

            ToolBarBtn button3 = new ToolBarBtn();
            button3.Style = ToolBarBtnStyle.ToggleButton;
            button3.Text = "";
            button3.Image = ResObj.Instance.GetBitmap("ID_ICON_TriggerIn1"); 
            button3.DisabledImage = ResObj.Instance.GetBitmap("ID_ICON_TriggerIn1_Disabled"); 
            button3.CheckState = false;
            button3.Enabled = true;
            m_ToolBarTriggerIn.Buttons.Add(button3);
            
            // The toolbar lives inside the frame, so its Location is relative to the frame.
            m_FrameLabelTrigger.Controls.Add(m_ToolBarTriggerIn);

            this.Controls.Add(m_FrameLabelTrigger);
        }
        /// <summary>
        /// Creates the Load and Save Macro buttons to the right of Add and Insert, with equal
        /// widths of 170.
        /// </summary>
        protected void CreateLoadSaveDataControls()
        {
            ButtonLoad = new LMSButton();
            ButtonLoad.BackColor = System.Drawing.SystemColors.Control;
            ButtonLoad.CornerType = RoundedCorner.UpperLeft | RoundedCorner.UpperLeft | RoundedCorner.UpperRight;
			ButtonLoad.FixAlignment = true;
            ButtonLoad.FixButtonSize = ButtonSize.Default;
			ButtonLoad.Font = new System.Drawing.Font("UniversCond", 8F);
            ButtonLoad.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			ButtonLoad.LMSContextMenu = null;
			ButtonLoad.Name = "ButtonLoad";
            ButtonLoad.SecondTextLine = "";
			ButtonLoad.FixButtonSize = VelmeTro.GUI.ButtonSize.Width1;
			ButtonLoad.Text = "Add Loaded Job/Macro";
			ButtonLoad.Valid = false;
            ButtonLoad.Click += new System.EventHandler(this.ButtonLoad_Click);
            ButtonLoad.Width        = 170;

            ButtonSaveExp = new LMSButton();
            ButtonSaveExp.BackColor = System.Drawing.SystemColors.Control;
            ButtonSaveExp.CornerType = RoundedCorner.UpperLeft | RoundedCorner.UpperLeft | RoundedCorner.UpperRight | RoundedCorner.UpperLeft;
			ButtonSaveExp.FixAlignment = true;
            ButtonSaveExp.FixButtonSize = ButtonSize.Default;
			ButtonSaveExp.Font = new System.Drawing.Font("UniversCond", 8F);
            ButtonSaveExp.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			ButtonSaveExp.LMSContextMenu = null;
			ButtonSaveExp.Name = "ButtonSaveExp";
            ButtonSaveExp.SecondTextLine = "";
			ButtonSaveExp.FixButtonSize = VelmeTro.GUI.ButtonSize.Width1;
			ButtonSaveExp.Text = "Save Macro";
			ButtonSaveExp.Valid = false;
			ButtonSaveExp.Click += new System.EventHandler(this.ButtonSaveExp_Click);
            // Copies the Load width so both buttons line up.
            ButtonSaveExp.Width        = ButtonLoad.Width;

            // Reads positions from the Add and Insert buttons, so it needs CreateBlockListControls
            // to have run.
            ButtonLoad.Location = new Point(m_ButtonAddSequence.Right+10, m_ButtonAddSequence.Top);
            ButtonSaveExp.Location = new Point(m_ButtonInsertSequence.Right+10, m_ButtonInsertSequence.Top);

            Controls.Add(ButtonSaveExp); 
            Controls.Add(ButtonLoad); 
        }
        /// <summary>
        /// Builds the "Loop / Pause" frame with two push buttons. Index 0 opens the loop dialog and
        /// index 1 inserts a pause.
        /// </summary>
        protected void CreateLoopPauseControls()
        {
            m_FrameLabelLoopPause = new RALVONOFrameLabel();
            m_FrameLabelLoopPause.Name = "m_FrameLabelLoopPause";
            m_FrameLabelLoopPause.Text = "Loop / Pause";
            m_FrameLabelLoopPause.Size = new Size(103,100);

            ToolBarBtn button0 = new ToolBarBtn();
            ToolBarBtn button1 = new ToolBarBtn();

            m_ToolBarLoopPause = new LMSToolBar();
            m_ToolBarLoopPause.DarkShadow = true;
            m_ToolBarLoopPause.Name = "m_ToolBarLoopPause";
            // The buttons are added to both the Buttons collection and the toolbar's Controls.
            m_ToolBarLoopPause.Buttons.AddRange(new ToolBarBtn[]{button0, button1});
            m_ToolBarLoopPause.Controls.AddRange(new Control[]{button0,button1});
            m_ToolBarLoopPause.Font = FontHelper.GetUnivers57Font( 8.0f, FontStyle.Bold );
            m_ToolBarLoopPause.Size = new Size(75,37);
            m_ToolBarLoopPause.Location = new Point(14,35);
            m_ToolBarLoopPause.Columns = 2;
            m_ToolBarLoopPause.Rows = 1;
            
            button0.Style = ToolBarBtnStyle.PushButton;
            button0.Text = "";
            button0.Index = 0;
            button0.Image = ResObj.Instance.GetBitmap("ID_ICON_Loop"); 
            button0.DisabledImage = ResObj.Instance.GetBitmap("ID_ICON_Loop_Disabled");
            button0.CheckState = false;
            button0.Enabled = true;
            button0.Click += new System.EventHandler(this.btnLoop_Click);
            
            button1.Style = ToolBarBtnStyle.PushButton;
            button1.Text = "";
            button1.Index = 1;
            button1.Image = ResObj.Instance.GetBitmap("ID_ICON_Pause"); 
            button1.DisabledImage = ResObj.Instance.GetBitmap("ID_ICON_Pause_Disabled");
            button1.CheckState = false;
            button1.Enabled = true;
            button1.Click += new System.EventHandler(this.btnPause_Click);
            
            m_FrameLabelLoopPause.Controls.Add(m_ToolBarLoopPause);

            this.Controls.Add(m_FrameLabelLoopPause);
        }
        /// <summary>
        /// Creates the sequence strip 80 pixels below the list box and wires its selection,
        /// double-click and mouse events.
        /// </summary>
        protected void CreateSequenceControl()
        {
            m_SequenceControl = new SequenceControl();
            // Depends on m_ListBoxBlocks.Bottom, that is 20 + 250 = 270, so the strip starts at Y
            // = 350.
            m_SequenceControl.Location = new System.Drawing.Point(5, m_ListBoxBlocks.Bottom+80);
            m_SequenceControl.Size     = new System.Drawing.Size(Width-10, 75);
            m_SequenceControl.MouseUp += new MouseEventHandler(m_SequenceControl_MouseUp);
            m_SequenceControl.SelectedIndexChanged += new EventHandler(m_SequenceControl_SelectedIndexChanged);
            m_SequenceControl.PauseDoubleClicked += new EventHandler(m_SequenceControl_PauseDoubleClicked);

            this.Controls.Add(m_SequenceControl);
        }

        /// <summary>
        /// Rebuilds the list box and BlockIDList together from BlockList. It skips the current
        /// sequence block itself, any block of sequence type and any block marked invisible.
        /// </summary>
        private void InitListboxItems()
        {
            // Delete previous Items
            m_ListBoxBlocks.Items.Clear();
            int nCountItem = (int) ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry.Get();
            // Go thru all blocks and add the items
            BlockIDList = new ArrayList();
            BlockIDList.Clear();

            // get the id of the sequence that can not be selected
            uint seq = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();



            foreach (ServerStateNode_ATL_BlockInfo item in ServerStateNode_Root.Instance.Acquire.ATL.BlockList)
            {
                // For example, with the current sequence ID 5 and blocks 5 (sequence), 7 (visible
                // job) and 8 (invisible), only block 7 is listed, at index 0 in both lists.
                uint blockID = item.BlockID.Get();
                BRABETIX.EATLBlockType type = (BRABETIX.EATLBlockType)(int)item.Type.Get();

                // do not add the running sequence
                if ( (seq != blockID) && (type != BRABETIX.EATLBlockType.eATLBlockSequence) && item.IsVisible.Get() )
                {
                    string name = item.Name.Get();

                    // prepare fpr the listbox
                    m_ListBoxBlocks.Items.Add(name);
                    // Added right after the name, keeping the index in step with the list box.
                    BlockIDList.Add(blockID);
                }
            }
        }

        /// <summary>
        /// Rebuilds all strip items from CurrentSequenceList, keeping the selection by its string
        /// ID. Each element adds an optional trigger-in item, an optional trigger-out item and then
        /// the element item, in that order. Any exception is traced, and the strip stays as it was.
        /// </summary>
        private void InitSequenceItems()
        {
            try 
            {
                // Save the actual selected ID of the items
                ArrayList items = new ArrayList();
                // Read before the items are replaced so the same element can be reselected
                // afterwards.
                string ID = m_SequenceControl.SelectedID;

                int nCountItem = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count; 
                foreach (ServerStateNode_ATL_SequenceBlockInfo item in ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList)
                {
                    uint ElementID = item.ElementID.Get();
                    double pauseTime =(double)item.PauseTime.Get();
                    int triggerIn               = item.TriggerIn.Get();
                    int triggerOut              = item.TriggerOut.Get();
                    int triggerOutOnStart       = item.OutTriggerOnStart.Get();
                    int triggerOutOnEnd         = item.OutTriggerOnEnd.Get();
                    int triggerOutOnDelay       = item.OutTriggerOnDelay.Get();
					 if (BRABETIX.EATLBlockType.eATLBlockPause == (BRABETIX.EATLBlockType) item.Type.Get())
                    {
                        triggerOutOnDelay       = item.OutTriggerOnDelay.Get();
					}

                    // A negative trigger value means none is set, so a trigger-in item appears
                    // only if an input or an on-start output trigger is set.
                    if ((triggerIn >= 0) || (triggerOutOnStart >= 0))
                    {                        
                        // insert item
                        SequenceItem seqItem3 = new SequenceItem();
                        seqItem3.ID = ElementID;
                        seqItem3.Identifier = ElementID.ToString()+"_TriggerIN";
                        seqItem3.SequenceType = ESequenceType.eTrigger;
                        seqItem3.Text = "";
                        seqItem3.IsTriggerIn = true;
                        // With triggerIn = eInTrigger1 and triggerOutOnStart = eOutTrigger1, the
                        // text becomes "IN 1;OUT 1". With only the input set, it becomes "IN 1;".
                        if (triggerIn >= 0)
                        {
                            seqItem3.TriggerText = GetTriggerText((ETriggerQualifier) triggerIn);
                            seqItem3.TriggerText += ";";
                        }
                        if (triggerOutOnStart >= 0)
                        {
                            seqItem3.TriggerText += GetTriggerText((ETriggerQualifier) triggerOutOnStart);
                        }
                        items.Add(seqItem3);
                    }

                    // The "_TriggerOUT" suffix keeps this item's Identifier distinct from the
                    // element's own and from its trigger-in item.
                    if (triggerOutOnEnd >= 0)
                    {
                        // insert item
                        SequenceItem seqItem2 = new SequenceItem();
                        seqItem2.ID = ElementID;
                        seqItem2.Identifier = ElementID.ToString()+"_TriggerOUT";
                        seqItem2.SequenceType = ESequenceType.eTrigger;
                        seqItem2.Text = "";
                        seqItem2.TriggerText = GetTriggerText((ETriggerQualifier) triggerOutOnEnd);
                        seqItem2.IsTriggerIn = false;
                        items.Add(seqItem2);
                    }

                    // The element item carries the name, loop data and wait time. Its Identifier
                    // is the bare ElementID, for example "12" beside "12_TriggerIN" and
                    // "12_TriggerOUT".
                    SequenceItem seqItem = new SequenceItem();
                    seqItem.Text = item.Name.Get();
                    seqItem.ID = ElementID;
                    seqItem.Identifier = ElementID.ToString();
                    seqItem.LoopToNextID = item.LoopToNextElementID.Get();
                    seqItem.LoopCount = item.LoopCount.Get();
                    seqItem.RemainingLoopCount = item.RemainingLoopCount.Get();
                    seqItem.LoopRunning = item.LoopRunning.Value;
                    seqItem.SequenceType = ESequenceType.eNormal;
                    seqItem.WaitTime = pauseTime.ToString() + " s";
                    // Pause elements are drawn as breaks instead of normal items.
                    if (EATLBlockType.eATLBlockPause == (EATLBlockType) item.Type.Get()) 
                    {
                        seqItem.SequenceType = ESequenceType.eBreak;
                    }
                    
                    items.Add(seqItem);
                }
                // Set before SequenceItems so the new items are drawn with the running element
                // already known.
                m_SequenceControl.CurrentScanElementID = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentRunningElementID.Value;
                m_SequenceControl.SequenceItems = items;
                // Restores the earlier selection by Identifier after the items have been replaced.
                m_SequenceControl.SelectedID = ID;
                // Insert and Remove need an element to act on, so both are disabled for an empty
                // sequence.
                m_ButtonRemoveSequence.Enabled = (nCountItem > 0);
                m_ButtonInsertSequence.Enabled = (nCountItem > 0);

            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
            }            
        }

        /// <summary>
        /// Registers each element's PauseTime directly on the main observer.
        /// </summary>
        private void RegisterSequenceBlocks()
        {
            foreach (ServerStateNode_ATL_SequenceBlockInfo item in ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList)
            {
                m_Observer.Register(item.PauseTime);
            }
        }
        /// <summary>
        /// Builds an int array of three input trigger qualifiers: inputs 1, 3 and 4.
        /// </summary>
        private Array GetTriggerIn()
        {
            Array array = Array.CreateInstance(typeof(int), 3);
            array.SetValue((int)ETriggerQualifier.eInTrigger1, 0);
            array.SetValue((int)ETriggerQualifier.eInTrigger3, 1);
            array.SetValue((int)ETriggerQualifier.eInTrigger4, 2);
            return array;
        }
        /// <summary>
        /// Builds an int array of four output trigger qualifiers: outputs 1, 4, 6 and 8.
        /// </summary>
        private Array GetTriggerOut()
        {
            Array array = Array.CreateInstance(typeof(int), 4);
            array.SetValue((int)ETriggerQualifier.eOutTrigger1, 0);
            array.SetValue((int)ETriggerQualifier.eOutTrigger4, 1);
            array.SetValue((int)ETriggerQualifier.eOutTrigger6, 2);
            array.SetValue((int)ETriggerQualifier.eOutTrigger8, 3);
            return array;
        }

        #endregion
        #region Private Methodes
        /// <summary>
        /// Places the trigger frame directly left of the Loop/Pause frame with a 5-pixel gap, and
        /// centres the toolbar inside it.
        /// </summary>
        protected void RelocateTriggerControls()
        {
            // With the toolbar at 112 and the Loop/Pause frame at 103, MinWidth = max(140, 103) =
            // 140. The toolbar then sits at X = (140 - 112) / 2 = 14.
            int MinWidth = Math.Max(m_ToolBarTriggerIn.Width + 28, m_FrameLabelLoopPause.Width);
            int x = m_FrameLabelLoopPause.Left - 5;
            
            // With no buttons, the frame keeps its earlier placement and visibility.
            if (m_ToolBarTriggerIn.Buttons.Count > 0)
            {
                m_FrameLabelTrigger.Visible = true;
                m_FrameLabelTrigger.Width = MinWidth;
                m_FrameLabelTrigger.Location = new Point(x - MinWidth, 20);
                m_ToolBarTriggerIn.Location = new Point((MinWidth - m_ToolBarTriggerIn.Width) /2, 35);
            }
        }
        /// <summary>
        /// Maps a trigger qualifier to its short label, such as "IN 2" or "OUT 7". eNoTrigger and
        /// any unlisted value give an empty string.
        /// </summary>
        private string GetTriggerText(ETriggerQualifier eTrigger)
        {
            string triggerText = "";
            switch(eTrigger)
            {
                case ETriggerQualifier.eNoTrigger : {triggerText = "";break;}
                case ETriggerQualifier.eInTrigger1 : {triggerText = "IN 1";break;}
                case ETriggerQualifier.eInTrigger2 : {triggerText = "IN 2";break;}
                case ETriggerQualifier.eInTrigger3 : {triggerText = "IN 3";break;}
                case ETriggerQualifier.eInTrigger4 : {triggerText = "IN 4";break;}
                case ETriggerQualifier.eOutTrigger1 : {triggerText = "OUT 1";break;}
                case ETriggerQualifier.eOutTrigger2 : {triggerText = "OUT 2";break;}
                case ETriggerQualifier.eOutTrigger3 : {triggerText = "OUT 3";break;}
                case ETriggerQualifier.eOutTrigger4 : {triggerText = "OUT 4";break;}
                case ETriggerQualifier.eOutTrigger5 : {triggerText = "OUT 5";break;}
                case ETriggerQualifier.eOutTrigger6 : {triggerText = "OUT 6";break;}
                case ETriggerQualifier.eOutTrigger7 : {triggerText = "OUT 7";break;}
                case ETriggerQualifier.eOutTrigger8 : {triggerText = "OUT 8";break;}
                // Values outside the listed qualifiers, such as a negative "none" value cast to
                // the enum, also give an empty label.
                default : {triggerText = "";break;}
            }
            return triggerText;
        }
        #endregion
    }
}
