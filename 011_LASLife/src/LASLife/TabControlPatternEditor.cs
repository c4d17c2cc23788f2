/*
 * Shows one TabPagePatternEditor page for each block in the ATL block list that passes the
 * sequence check, and keeps the pages in step with server state through an observer.
 * Observer_UpdateEvent reacts to changed entries by rebuilding pages, reselecting the tab of the
 * current sequence block, refreshing captions, redisplaying the pattern and enabling toolbars.
 * User actions (switching tabs, and Save, Rename and Delete from the context menu) become commands
 * on the chosen block. Tab switches are cancelled while the scan state is not idle.
 * RefreshTabPages holds a lock flag so that selection changes made while it runs send no activate
 * command.
 */
#region

using System;
using HWServerConnection;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using SoftwarePatterns;
using VelmeTro.General;
using MacroInterface;
using BRABETIX;
using System.Drawing;
using System.Windows.Forms;
using GUISubject;
using CommonDataStructures.License;
using CommonDataStructures;
using LASLife.Modules;
using ResLibrary;

#endregion

namespace LASLife
{
    public class TabControlPatternEditor : RALVONOTabControl
    {
        #region Member

        /// <summary>
        /// Shared by Save, Rename and Delete; each handler acts on the tab under the mouse when
        /// that differs from the selected tab, otherwise on the selected tab.
        /// </summary>
        private readonly RALVONOContextMenu _ContextMenuPattern = new RALVONOContextMenu();

        private readonly IObserver _Observer;

        /// <summary>
        /// Cached when the control is constructed; several methods below read the same node again
        /// through ServerStateNode_Root.Instance.Acquire.ATL.
        /// </summary>
        private readonly ServerStateNode_ATL ATL = ServerStateNode_Root.Instance.Acquire.ATL;

        /// <summary>
        /// Set only while RefreshTabPages runs; while it is true, OnSelectedIndexChanged returns
        /// early and activates no block.
        /// </summary>
        private bool LockSelectedIndexChangedEvent;

        /// <summary>
        /// UpdateButtonNHW fills these fields when none-HW mode is switched on and reads them back
        /// when it is switched off.
        /// </summary>
        private uint m_nCurrentID;
        private uint m_nCurrentSequenceBlockID;
        private uint m_CurrentSelectedElementID;
        private bool m_bLastIsNoneHWModeWorkedState;
        private uint m_PatternBlockID;

        /// <summary>
        /// Kept as a field so that OnMouseUp can show or hide it before each display of the menu.
        /// </summary>
        private MenuCommand mcDelete;

        #endregion

        #region Constructor

        public TabControlPatternEditor()
        {
            // create observer
            _Observer = SubjectManager.CreateObserver("TabControlPatternEditor");
            _Observer.UpdateEvent += Observer_UpdateEvent;
            _Observer.Register(ATL.BlockList.CountEntry);

            // register observers
            _Observer.Register(ATL.CurrentSequenceList.CurrentSequenceBlockID);
            _Observer.Register(ATL.CurrentSequenceList.CountEntry);
            _Observer.Register(ATL.CurrentSequenceList.CurrentSequenceEntryChanged);
            _Observer.Register(ATL.CurrentRunningBlockID);
            _Observer.Register(ATL.CurrentSequenceList.CurrentSelectedElementID);
            _Observer.Register(ATL.CurrentBlock.Name);
            _Observer.Register(GUISubjectNode.Instance.WorkflowBar);
            _Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
            _Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
            _Observer.Register(ServerStateNode_Root.Instance.Acquire.IsNoneHWMode);
            _Observer.Register(ATL.CurrentBlock);

            // Keeps the current tab width and fixes the tab height at 21.
            ItemSize = new Size(ItemSize.Width, 21);

            MenuCommand mc = new MenuCommand();
            mc.Text = "Save";
            mc.Click += SavePattern_Click;
            _ContextMenuPattern.MenuCommands.Add(mc);

            mc = new MenuCommand();
            mc.Text = "Rename";
            mc.Click += RenamePattern_Click;
            _ContextMenuPattern.MenuCommands.Add(mc);

            mcDelete = new MenuCommand();
            mcDelete.Text = "Delete";
            mcDelete.Click += DeletePattern_Click;
            _ContextMenuPattern.MenuCommands.Add(mcDelete);

            // Pages are built before SelectedIndexChanging is hooked, and under the lock flag, so
            // the first selection is neither vetoed nor sent to the server as an activation.
            RefreshTabPages();

            SelectedIndexChanging += SelIndexChanging;
            m_nCurrentID = 0;
            m_nCurrentSequenceBlockID = 0;
            m_CurrentSelectedElementID = 0;
            m_PatternBlockID = 0;
            m_bLastIsNoneHWModeWorkedState = false;
        }

        #endregion

        #region IObserver Members

        /// <summary>
        /// Checks run in this order: page rebuild, mode change, sequence-block selection and
        /// scan-state toolbar refresh, then per-tab work. The per-tab work runs only while a valid
        /// tab is selected.
        /// </summary>
        private void Observer_UpdateEvent(object source, EventArgs e)
        {
            if (_Observer.HasEntryChanged(ATL.BlockList.CountEntry))
            {
                RefreshTabPages();
            }

            // ATL Sequence mode changed
            if (_Observer.HasEntryChanged(ATL.ATLMode))
            {
                RefreshTabPages();
                RefreshToolBarPattern();
            }

            // current sequence block changed
            if (_Observer.HasEntryChanged(ATL.CurrentSequenceList.CurrentSequenceBlockID))
            {
                SelectCurrentTab();
            }
            if (_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
            {
                RefreshToolBarPattern();
            }
            // tab selected and control is alive?
            if ((SelectedIndex > -1) && (SelectedIndex < Controls.Count))
            {
                TabPagePatternEditor selectedTab = SelectedTab as TabPagePatternEditor;

                // block count, sequnce entry or currently running block changed
                if (_Observer.HasEntryChanged(ATL.CurrentSequenceList.CountEntry)
                    || _Observer.HasEntryChanged(ATL.CurrentSequenceList.CurrentSequenceEntryChanged)
                    || _Observer.HasEntryChanged(ATL.CurrentRunningBlockID))
                {
                    RefreshTabNames();
                    selectedTab.DisplayPattern();
                }
                if (_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.IsNoneHWMode))
                {
                    UpdateButtonNHW();
                    selectedTab.DisplayPattern();
                }

                if (_Observer.HasEntryChanged(ATL.CurrentBlock.BlockID))
                {
                    selectedTab.DisplayPattern();
                }
                
                // The whole control is disabled while the current block is the EP camera block;
                // for example, if both IDs are 7, Enabled becomes false. This is only re-evaluated
                // while a tab is selected.
                uint currentBlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
                uint epCameraBlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.EPCameraBlockID.Get();
                Enabled = currentBlockID != epCameraBlockID;
            }
        }

        #endregion

        #region RALVONOTabControl Members

        /// <summary>
        /// Make control Focused on mouse down in order to get mouse wheel
        /// events to the patterns view control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
        }
        
        /// <summary>
        /// True only when the matrix screener is active, the target tab's pattern passes the
        /// sequence check and its block ID equals the collection pattern ID. Any exception, such as
        /// one from a non-pattern tab, is traced and gives false.
        /// </summary>
        private bool IsMatrixScreenerCollectionPattern
        {
            get
            {
                try
                {
                    TabPage tab = SelectedTab;
                    if(MouseOverTab != null && MouseOverTab != SelectedTab)
                    {
                        tab = MouseOverTab;
                    }

                    TabPagePatternEditor selectedTab = tab as TabPagePatternEditor;
                    if (LASAF.GUI.WizardHelper.IsMatrixScreenerActive
                        && MacroInterface.LDMHelper.IsValidSequence(selectedTab._Pattern, Convert.ToBoolean(GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value))
                        && selectedTab._Pattern.BlockID.Value == ServerStateNode_Root.Instance.Acquire.MatrixScreener.CollectionPatternID.Value)
                    {
                        return true; 
                    }
                }
                catch (Exception ex)
                {
                    DebugTracer tracer = new DebugTracer();
                    tracer.Write(ex);
                    tracer.Trace();
                }
                return false;
            }
        }

        /// <summary>
        /// Shows context menu
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            try
            {
                // Worked out on every mouse-up, so Delete shows only while the scan is idle and
                // never for the matrix screener collection pattern.
                mcDelete.Visible = (ServerStateNode_Root.Instance.Acquire.ScanState.Value == ((int)(EScanState.eScanIdle))) && !(IsMatrixScreenerCollectionPattern);

                if (e.Button == MouseButtons.Right)
                {
                    // The menu opens at the cursor, converted from screen to client coordinates.
                    _ContextMenuPattern.Show(this, PointToClient(Control.MousePosition));
                }
            }
            catch (Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }
        }

        /// <summary>
        /// Create a back color (background) for the control (light gray)
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return LMSColor.GrayWhite;
            }
        }
        #endregion

        #region RALVONOTabControl Events

        /// <summary>
        /// Save the pattern
        /// </summary>
        private void SavePattern_Click(object sender, EventArgs e)
        {
            // The target tab is the hovered tab when it differs from the selection; the same
            // choice is made in Rename and Delete.
            TabPage tab = SelectedTab;
            if (MouseOverTab != null && MouseOverTab != SelectedTab)
            {
                tab = MouseOverTab;
            }
            TabPagePatternEditor selectedTab = tab as TabPagePatternEditor;
            selectedTab.SavePattern();
        }

        /// <summary>
        /// Rename the pattern
        /// </summary>
        private void RenamePattern_Click(object sender, EventArgs e)
        {
            TabPage tab = SelectedTab;
            if (MouseOverTab != null && MouseOverTab != SelectedTab)
            {
                tab = MouseOverTab;
            }

            LASLife.Forms.FormEnterName dlg = new LASLife.Forms.FormEnterName();
            dlg.Text = "Rename Pattern";
            dlg.LabelText = "Name:";
            // The dialog starts with the current caption. The name is written only on OK, but the
            // observer update and caption refresh run in either case.
            dlg.FileName = tab.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                TabPagePatternEditor selectedTab = tab as TabPagePatternEditor;
                selectedTab._Pattern.Name.Value = dlg.FileName;
            }
            _Observer.Update();
            RefreshTabNames();
        }

        /// <summary>
        /// Delete the pattern
        /// </summary>
        private void DeletePattern_Click(object sender, EventArgs e)
        {
            TabPage tab = SelectedTab;
            if (MouseOverTab != null && MouseOverTab != SelectedTab)
            {
                tab = MouseOverTab;
            }

            // Deletion goes to the server as a Command_ATL_Block_Delete with the page's block ID.
            // The pages are rebuilt afterwards, even when the user answers No.
            if (RALVONOMessageBox.Show("Delete '" + tab.Text + "'?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                TabPagePatternEditor selectedTab = tab as TabPagePatternEditor;
                Command_ATL_Block_Delete command = new Command_ATL_Block_Delete();
                command.ID = selectedTab._Pattern.BlockID.Value;
                command.Do();
            }
            RefreshTabPages();
        }

        #endregion

        #region Auxilliary Member Functions

        private bool IsValidSequence(ServerStateNode_ATL_BlockInfo Block)
        {
            return MacroInterface.LDMHelper.IsValidSequence(Block, Convert.ToBoolean(GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value));
        }

        /// <summary>
        /// Binds pages to valid blocks by position: the k-th valid block goes to page k, and a page
        /// is added only when there are fewer pages than valid blocks. Surplus pages are then
        /// removed from the end. For example, 5 pages and 3 valid blocks rebinds pages 0 to 2 and
        /// removes pages 4 and 3.
        /// </summary>
        private void RefreshTabPages()
        {
            LockSelectedIndexChangedEvent = true;
            int nPageCounter = 0;
            foreach (ServerStateNode_ATL_BlockInfo Block in ATL.BlockList)
            {
                if (IsValidSequence(Block))
                {
                    if (Controls.Count <= nPageCounter)
                    {
                        Controls.Add(new TabPagePatternEditor(Block));
                    }
                    TabPagePatternEditor tabPagePatternEditor = (TabPagePatternEditor)Controls[nPageCounter++];
                    tabPagePatternEditor._Pattern = Block;
                    // Captions are reset from block names on each rebuild, so any caption text not
                    // held in the block's name does not survive it.
                    tabPagePatternEditor.Text = Block.Name.Value;

                }
            }

            // clean up
            while (Controls.Count > nPageCounter)
            {
                Controls.Remove(Controls[Controls.Count - 1]);
            }

            // Runs while the lock is still set, so a selection change here activates no block on
            // the server.
            SelectCurrentTab();
            RefreshToolBarPattern();
            LockSelectedIndexChangedEvent = false;
        }

        /// <summary>
        /// Selects the page whose block ID equals the current sequence block ID. If several pages
        /// match, the last one wins; if none match, the selection is left unchanged.
        /// </summary>
        protected void SelectCurrentTab()
        {
            uint nCurrentID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
            uint nCurrentSequenceBlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();

            // The loop casts every control to TabPagePatternEditor, which holds because
            // RefreshTabPages adds only such pages.
            foreach (TabPagePatternEditor tabPagePatternEditor in Controls)
            {
                if ((tabPagePatternEditor._Pattern != null) && (tabPagePatternEditor._Pattern.BlockID.Value == nCurrentSequenceBlockID))
                {
                    SelectedTab = tabPagePatternEditor;
                }
            }

        }

        /// <summary>
        /// A page toolbar is enabled only while the scan is idle. When the ATL mode value is 100,
        /// the matrix screener LDM license check must also pass.
        /// </summary>
        private void RefreshToolBarPattern()
        {
            EScanState ScanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Value;
            bool canSetAsActivePattern = true;
            if (ATL.ATLMode.Value == 100)
            {
                canSetAsActivePattern = BaseLicenseHelper.HasLDMSupportInMatrixScreener();
            }
            foreach (TabPagePatternEditor tabPagePatternEditor in Controls)
            {
                tabPagePatternEditor._ToolBarPattern.Enabled = (ScanState == EScanState.eScanIdle) && canSetAsActivePattern;
            }
        }

        /// <summary>
        /// Switching none-HW mode on saves the current sequence block, the selected element and the
        /// selected tab's block ID. Switching it off reselects the saved sequence block's tab. If
        /// the saved element is non-zero, differs from the current one and the save flag is still
        /// set, it reactivates the saved block and restores the element.
        /// </summary>
        private void UpdateButtonNHW()
        {
            bool value = Convert.ToBoolean(ServerStateNode_Root.Instance.Acquire.IsNoneHWMode.Get());
            if (value)
            {
                m_nCurrentID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
                m_nCurrentSequenceBlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                m_CurrentSelectedElementID = ATL.CurrentSequenceList.CurrentSelectedElementID.Value;
                m_bLastIsNoneHWModeWorkedState = true;
                TabPagePatternEditor selectedTab = SelectedTab as TabPagePatternEditor;
                if (selectedTab != null)
                {
                    m_PatternBlockID = selectedTab._Pattern.BlockID.Value;
                }
            }
            else
            {
                uint nCurrentID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
                uint nCurrentSequenceBlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                uint CurrentSelectedElementID = ATL.CurrentSequenceList.CurrentSelectedElementID.Value;

                foreach (TabPagePatternEditor tabPagePatternEditor in Controls)
                {
                    // Matches against the saved sequence block ID, not the value just read, so the
                    // tab chosen before none-HW mode is reselected.
                    if ((tabPagePatternEditor._Pattern != null) && (tabPagePatternEditor._Pattern.BlockID.Value == m_nCurrentSequenceBlockID))
                    {
                        SelectedTab = tabPagePatternEditor;
                    }
                }
                // For example, a saved element of 12 with a current element of 0 triggers the
                // restore, and a saved element of 0 never does. Clearing the flag below limits
                // this to one restore per save.
                if (m_CurrentSelectedElementID != 0 && m_CurrentSelectedElementID != ATL.CurrentSequenceList.CurrentSelectedElementID.Value && m_bLastIsNoneHWModeWorkedState)
                {
                    TabPagePatternEditor selectedTab = SelectedTab as TabPagePatternEditor;
                    if (selectedTab != null)
                    {
                        Command_ATL_Block_Activate cmd = new Command_ATL_Block_Activate();
                        // Activates the saved block ID rather than the block of the tab now
                        // selected; the selected tab only has to exist.
                        cmd.ID = m_PatternBlockID;
                        cmd.Do();
                    }
                    m_bLastIsNoneHWModeWorkedState = false;
                    Command_ATL_Sequence_SetCurrentSelectedElementID setElementIdCommand = new Command_ATL_Sequence_SetCurrentSelectedElementID();
                    setElementIdCommand.BlockIDOfSequence = (uint)m_nCurrentSequenceBlockID;
                    setElementIdCommand.ElementID = m_CurrentSelectedElementID;
                    setElementIdCommand.Do();
                }
            }

        }

        /// <summary>
        /// Copies each page's pattern name into its caption; unlike SelectCurrentTab, it reads
        /// _Pattern without checking for null.
        /// </summary>
        private void RefreshTabNames()
        {
            foreach (TabPagePatternEditor tabPagePatternEditor in Controls)
            {
                tabPagePatternEditor.Text = tabPagePatternEditor._Pattern.Name.Value;
            }
        }

        #endregion

        #region User Events

        /// <summary>
        /// Vetoes any tab switch while the scan state is not idle and tells the user why. An
        /// exception, such as from arguments that are not CancelEventArgs, is traced instead of
        /// thrown.
        /// </summary>
        private void SelIndexChanging(object sender, EventArgs e)
        {
            try
            {
                System.ComponentModel.CancelEventArgs arg = e as System.ComponentModel.CancelEventArgs;
                arg.Cancel = ServerStateNode_Root.Instance.Acquire.ScanState.Value != ((int)(EScanState.eScanIdle));
                if (arg.Cancel)
                {
                    RALVONOMessageBox.Show("Can not switch while live scan is running",
                        ResLibrary.ResObj.Instance.GetString("ID_ServerInterface_MsgBox_HWServerUpdateError"));
                }
            }
            catch (Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }
        }

        /// <summary>
        /// For a selection changed by the user, raises the base event and then activates the
        /// selected page's block on the server. While the rebuild lock is set, it does neither.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (LockSelectedIndexChangedEvent)
            {
                return;
            }
            base.OnSelectedIndexChanged(e);

            TabPagePatternEditor selectedTab = SelectedTab as TabPagePatternEditor;
            if (selectedTab != null)
            {
                Command_ATL_Block_Activate cmd = new Command_ATL_Block_Activate();
                cmd.ID = selectedTab._Pattern.BlockID.Value;
                cmd.Do();
            }
        }
        #endregion
    }
}
