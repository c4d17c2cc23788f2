/*
 * Lets the user switch the shared load/save mode between single and sequential settings with two
 * push buttons, and keeps that mode and the buttons' enable state in step with the acquisition
 * state. An observer watches the mode entry as well as the ATL mode, the two change-permission
 * flags and the current block ID. A mode change resyncs the buttons' check states. An ATL mode
 * change on basic or advanced systems also rewrites the mode itself, and the acquisition entries
 * recompute which buttons are enabled. The constructor builds the buttons before UpdateControls
 * reads their Tags, and OnResize stacks the buttons and sizes the panel to fit them.
 */
using System;
using SoftwarePatterns;
using GUISubject;
using CommonDataStructures;
using HWServerConnection;
using ResLibrary;
using BRABETIX;

namespace LASLife.Modules
{
    /// <summary>
    /// ModuleLoadSaveSwitcher is a class for switching the load save mode
    /// </summary>
    public class ModuleLoadSaveSwitcher : VelmeTro.GUI.LMSControlPanel
    {
        /// <summary>
        /// Created and registered in the constructor, handled by OnUpdateObserver and disposed in
        /// Dispose.
        /// </summary>
        private SoftwarePatterns.IObserver m_Observer = null;
        private VelmeTro.GUI.RALVONOPushButton m_ButtonSwitch1 = null;
        private VelmeTro.GUI.RALVONOPushButton m_ButtonSwitch2 = null;
        /// <summary>
        /// Created in InitModule with this panel as its argument and only held in this field here.
        /// </summary>
        private ScanDependentEnabler m_Enabler = null;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ModuleLoadSaveSwitcher() :
            base()
        {
            m_Observer = SubjectManager.CreateObserver("ModuleLoadSaveSwitcher");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // Changes to LoadSaveMode resync the check states. The four acquisition entries below
            // feed the ATL-driven mode selection and the enable logic.
            m_Observer.Register(GUISubjectNode.Instance.LoadSaveMode);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID);

           
            // CreateControls must run before UpdateControls, which reads each button's Tag and
            // sets Checked.
            InitModule();
            CreateControls();
            UpdateControls();
        }

        /// <summary>
        /// Releases the observer.
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (m_Observer != null)
            {
                // The observer is disposed whatever the value of the disposing flag.
                m_Observer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.LoadSaveMode))
            {
                UpdateControls();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
            {

                // update module mode
                ESystemType sysType = (ESystemType)(int)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Value;
                EATLUIMode atl = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;

                // If this is a confocal system, read the ATL value
                if (sysType == ESystemType.eST_BASIC || sysType == ESystemType.eST_ADVANCED)
                {
                    // On basic and advanced system types the ATL mode decides the load/save mode:
                    // ATL on selects sequential settings and every other ATL mode selects single
                    // settings. The buttons are then resynced right away.
                    if (atl == EATLUIMode.eATLUIModeATL)
                    {
                        GUISubjectNode.Instance.LoadSaveMode.Set(ELoadSaveMode.eLoadSaveSequentialSetting);
                    }
                    else
                    {
                        GUISubjectNode.Instance.LoadSaveMode.Set(ELoadSaveMode.eLoadSaveSingleSetting);
                    }

                    UpdateControls();
                }
                // The enable state is recomputed for every system type, including those where the
                // mode is left unchanged.
                SetEnableStateOfSwitchButtons();

                // else, do nothing here since we are working with a widefield system        
            }
            // A change to any one of these three entries is enough to recompute the enable state.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID))
            {
                SetEnableStateOfSwitchButtons();
            }

        }
        /// <summary>
        /// Set the enable state of switch buttons.
        /// </summary>
        private void SetEnableStateOfSwitchButtons()
        {
            // Is multislide block switching permitted
            EATLUIMode atlUI = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
            // Sequential mode is not among the registered entries, so its value is taken whenever
            // one of the watched entries changes.
            ESequentialMode eSequentialMode = (ESequentialMode)(int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Get();
            // The result of the branches below works out as follows. When idle/prepare changes are
            // allowed outside ATL frame-sequential mode, the buttons follow canDoChangeOnLive, so
            // live false disables them. When idle/prepare changes are not allowed in that same
            // case, the buttons are disabled. In ATL mode with frame sequencing, both branches end
            // with the buttons enabled exactly when the current block type is Frame.
            bool canDoChangeOnIdleOrPrepare = (bool)ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare.Get();
            // Are scans active.
            bool canDoChangeOnLive = (bool)ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive.Get();

            // Actual block type (only if not multislide mode)
            EATLBlockType currBlockType;

            // If acquisition is globally open
            if (canDoChangeOnIdleOrPrepare == true)
            {
                // If
                // - the atl mode is not on
                // OR
                // - sequential mode != frame
                if ((atlUI != EATLUIMode.eATLUIModeATL) ||
                    (eSequentialMode != ESequentialMode.eSequentialFrame))
                {
                    // Enable switching if scans inactive
                    m_ButtonSwitch1.Enabled = m_ButtonSwitch2.Enabled = (canDoChangeOnIdleOrPrepare == true) && (canDoChangeOnLive == true);
                }
                // Else
                // If block is active
                else
                {
                    // and if switching is allowed for multislide block
                    m_ButtonSwitch1.Enabled = m_ButtonSwitch2.Enabled = (atlUI == EATLUIMode.eATL_ON_EDITING);

                    if (atlUI == EATLUIMode.eATLUIModeATL)
                    {
                        // The block type is read only in the ATL frame-sequential case, which is
                        // the only case that needs it.
                        currBlockType = (EATLBlockType)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Type.Value;

                        m_ButtonSwitch1.Enabled = m_ButtonSwitch2.Enabled = ((currBlockType == EATLBlockType.Frame));
                    }
                }
            }
            else
            {
                // If
                // - the atl mode is not on
                // OR
                // - sequential mode != frame
                if ((atlUI != EATLUIMode.eATLUIModeATL) ||
                    (eSequentialMode != ESequentialMode.eSequentialFrame))
                {
                    m_ButtonSwitch1.Enabled = m_ButtonSwitch2.Enabled = false;
                }
                else
                {
                    currBlockType = (EATLBlockType)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Type.Value;

                    m_ButtonSwitch1.Enabled = m_ButtonSwitch2.Enabled = ((currBlockType == EATLBlockType.Frame));
                }
            }
        }
        private void m_ButtonSwitch1_CheckedChanged(object sender, EventArgs e)
        {
            // Only a button that becomes checked changes the mode and clears its partner;
            // unchecking leaves the mode as it is. In both cases the observer's Update is called.
            if (m_ButtonSwitch1.Checked == true)
            {
                // The mode comes from the Tag set in CreateControls, so button 1 selects single
                // settings and button 2 selects sequential settings.
                GUISubjectNode.Instance.LoadSaveMode.Set((ELoadSaveMode)m_ButtonSwitch1.Tag);
                m_ButtonSwitch2.Checked = false;
            }
            m_Observer.Update();
        }

        private void m_ButtonSwitch2_CheckedChanged(object sender, EventArgs e)
        {
            if (m_ButtonSwitch2.Checked == true)
            {
                GUISubjectNode.Instance.LoadSaveMode.Set((ELoadSaveMode)m_ButtonSwitch2.Tag);
                m_ButtonSwitch1.Checked = false;
            }
            m_Observer.Update();
        }

        /// <summary>
        /// adapt control positions
        /// </summary>
        /// <param name="e">event arguments</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (!m_bDoAnimation)
            {
                // The buttons are stacked: the first sits 10 pixels below the client area's top
                // and the second 4 pixels below the first. Each is inset 8 pixels on both sides,
                // so a 200-wide panel gives buttons 184 wide.
                m_ButtonSwitch1.Location = new System.Drawing.Point(8, ClientRectangle.Y + 10);
                m_ButtonSwitch2.Location = new System.Drawing.Point(8, m_ButtonSwitch1.Bottom + 4);
                int width = base.Width - 2 * 8; 
                m_ButtonSwitch1.Width = width;
                m_ButtonSwitch2.Width = width;
                // The height changes only when it differs from the second button's bottom plus 10.
                // The Resize raised by that assignment then finds the height already right and
                // stops, so SendSizeChangedEvent goes out once for each real change.
                if (this.Height != m_ButtonSwitch2.Bottom + 10)
                {
                    this.Height = m_ButtonSwitch2.Bottom + 10;
                    SendSizeChangedEvent();
                }
            }
        }

        /// <summary>
        /// set the control layout
        /// </summary>
        protected void InitModule() 
        {
            // panel
            this.Text = "";
            this.Name = "ModuleIPSFileHandling";
            this.CaptionLine = false;
            m_Enabler = new ScanDependentEnabler(this);
        }

        /// <summary>
        /// Create the controls.
        /// </summary>
        protected void CreateControls()
        {
            // create tool tip
            System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
            // PushButton
            // 
            m_ButtonSwitch1 = new VelmeTro.GUI.RALVONOPushButton();
            this.m_ButtonSwitch1.Name = "m_ButtonSwitch1";
            this.m_ButtonSwitch1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.m_ButtonSwitch1.FixButtonSize = VelmeTro.GUI.ButtonSize.Wide;
            this.m_ButtonSwitch1.Text = "Single";
            this.m_ButtonSwitch1.Visible = true;
            // The Tag holds the ELoadSaveMode value this button stands for. Both CheckedChanged
            // handlers and UpdateControls read it back.
            this.m_ButtonSwitch1.Tag = CommonDataStructures.ELoadSaveMode.eLoadSaveSingleSetting;
            this.m_ButtonSwitch1.CheckedChanged += new System.EventHandler(this.m_ButtonSwitch1_CheckedChanged);
            this.Controls.Add(this.m_ButtonSwitch1);
            toolTip.SetToolTip(this.m_ButtonSwitch1, "Enter single settings mode");

            // PushButton
            // 
            m_ButtonSwitch2 = new VelmeTro.GUI.RALVONOPushButton();
            this.m_ButtonSwitch2.Name = "m_ButtonSwitch2";
            this.m_ButtonSwitch2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.m_ButtonSwitch2.FixButtonSize = VelmeTro.GUI.ButtonSize.Wide;
            this.m_ButtonSwitch2.Text = "Seq.";
            this.m_ButtonSwitch2.Visible = true;
            this.m_ButtonSwitch2.Tag = CommonDataStructures.ELoadSaveMode.eLoadSaveSequentialSetting;
            this.m_ButtonSwitch2.CheckedChanged += new System.EventHandler(this.m_ButtonSwitch2_CheckedChanged);
            this.Controls.Add(this.m_ButtonSwitch2);
            toolTip.SetToolTip(this.m_ButtonSwitch2, "Enter sequential settings mode");

            toolTip.Active = true;
        }

        /// <summary>
        /// Update the control visualisation.
        /// </summary>
        protected void UpdateControls()
        {
            // Each button is checked when its Tag equals the current mode. A mode that matches
            // neither Tag leaves both buttons unchecked.
            ELoadSaveMode mode = (ELoadSaveMode)GUISubjectNode.Instance.LoadSaveMode.Get();
            m_ButtonSwitch1.Checked = ((ELoadSaveMode)(m_ButtonSwitch1.Tag)) == mode;
            m_ButtonSwitch2.Checked = ((ELoadSaveMode)(m_ButtonSwitch2.Tag)) == mode;
        }
    }
}
