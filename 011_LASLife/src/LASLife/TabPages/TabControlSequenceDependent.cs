/*
 * Keeps the parent of this tab panel enabled or disabled according to the acquisition sequence
 * state and the workflow bar. The constructor subscribes one observer to several server state
 * nodes and to the workflow bar node. When one of the checked entries changes, or when this
 * panel's own Enabled state changes, SetEnabledState recomputes the parent's state from the
 * selected block's type. The LockEnableChanged flag stops the panel's own enabled-change handler
 * from re-entering while the parent is being switched. Whenever the parent ends up enabled, a GUI
 * refresh flag is flipped and the subject manager is told to push the update.
 */
using System;
using VelmeTro.GUI;
using SoftwarePatterns;
using CommonDataStructures;
using GUISubject;
using HWServerConnection;
using BRABETIX;

namespace LASLife.TabPages
{
    /// <summary>
    /// Summary description for TabControlSequenceDependent.
    /// </summary>
    public class TabControlSequenceDependent : LMSTabPanel
    {
        #region Constructor

        public TabControlSequenceDependent()
        {
            // The observer is created first because every Register call and the UpdateEvent hookup
            // below go through it.
            _Observer = SubjectManager.CreateObserver("TabControlSequenceDependent");

            _Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry );
            _Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID);
            _Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry );
            _Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged );
            _Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID );
            _Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSelectedElementID );
            _Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.IsPrepare );
            _Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList );
            _Observer.Register( GUISubjectNode.Instance.WorkflowBar );

            _Observer.UpdateEvent += UpdateObserver;
        }
        #endregion Constructor

        #region Members

        protected IObserver _Observer;
        
        private bool LockEnableChanged = false;

        #endregion Members

        #region EventHandler

        protected void UpdateObserver( object sender, EventArgs e )
        {
            // The parent is recomputed if any of these entries changed since the last
            // notification. A change to CurrentSequenceList alone is not among the tested entries.
            if ( _Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry ) ||
                _Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID ) ||
                _Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry ) ||
                _Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSelectedElementID ) ||
                _Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.IsPrepare ) ||
                _Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID ) ||
                _Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged ) || 
                _Observer.HasEntryChanged( GUISubjectNode.Instance.WorkflowBar ) )
            {
                SetEnabledState();
            }
        }

        /// <summary>
        /// In WinForms, a child raises EnabledChanged when its parent's Enabled changes. The lock
        /// therefore keeps SetEnabledState from re-running on its own write to Parent.Enabled.
        /// </summary>
        protected override void OnEnabledChanged( EventArgs e )
        {
            base.OnEnabledChanged( e );

            if ( ! this.LockEnableChanged )
            {
                this.SetEnabledState();
            }
        }

        /// <summary>
        /// condition when the ModuleMenu is enabled
        /// </summary>
        private bool EntryCondition()
        {
            // Editing is allowed in Acquire with ATL mode Online or off, and in advanced ATL mode
            // whatever the workflow bar shows.
            EWorkflowBar Fluos   = (EWorkflowBar) GUISubjectNode.Instance.WorkflowBar.Get();
            EATLUIMode eATLMode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();

            return  ( ( Fluos == EWorkflowBar.eWFB_Acquire  && eATLMode == EATLUIMode.Online ) ||
                      ( Fluos == EWorkflowBar.eWFB_Acquire  && eATLMode == EATLUIMode.eATLUIModeOff ) ||
                      ( eATLMode == EATLUIMode.T_EATLUIMODE_UIMODE_ADVANCED ) );
        }
        #endregion EventHandler

        #region Methodes

        protected void SetEnabledState()
        {
            // The lock is set before Parent.Enabled is written and cleared at the very end, so the
            // panel's enabled-change handler ignores every change made during this call.
            this.LockEnableChanged = true;

            int iATLMode = (int) ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();

            // When the entry condition fails, the parent's state is left as it is, and only the
            // refresh step below can run.
            if ( this.EntryCondition() )
            {
                ServerStateNode_ATL_SequenceBlockInfo Block = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.SelectedBlock;
                if ( Block != null )
                {
                    EATLBlockType eBlockType = (EATLBlockType) Block.Type.Value;

                    if ( this.Parent != null )
                    {
                        // For example, an Undefined block enables the parent only while the
                        // sequence list has entries. With 3 entries it is enabled, and with 0 it
                        // is disabled. Any other block type disables it.
                        this.Parent.Enabled =
                            ( ( eBlockType == EATLBlockType.LAS_AF_OVERVIEWSCAN ) ||
                              ( eBlockType == EATLBlockType.ObjectiveList ) ||
                              ( ( eBlockType == EATLBlockType.Undefined ) && ( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count > 0 ) ) );
                    }
                }
                else
                {
                    // With no selected block the parent is disabled, except in none-hardware mode
                    // and in the free version (no hardware server, so no block), where its state is
                    // left unchanged.
                    if ( this.Parent != null && ! ((bool) ServerStateNode_Root.Instance.Acquire.IsNoneHWMode.Get() ) && ! CommonDataStructures.License.LicenseHelper.IsFreeVersion )
                    {
                        this.Parent.Enabled = false;
                    }
                }
            }

            if ( this.Parent != null && this.Parent.Enabled )
            {
                // Flipping the value changes it whatever it was, so observers see a change every
                // time the parent is enabled.
                GUISubjectNode.Instance.RefreshCanDoChangeOnLive.Value = ! GUISubjectNode.Instance.RefreshCanDoChangeOnLive.Value;
                SubjectManager.Update();
            }

            this.LockEnableChanged = false;
        }
        #endregion Methodes
    }
}
