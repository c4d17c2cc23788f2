/*
 * Shows and edits the four trigger settings of one sequence block in the server's current sequence
 * list: an input trigger with its mode, a general output trigger with its mode, and output
 * triggers fired on the block's start and on its end. The constructor builds the designer control,
 * wires its events, registers an observer on the block's entries and the camera's trigger entries,
 * fills the combo boxes from the server's trigger and mode arrays, and then selects the block's
 * stored values. User edits go through the SetTrigger*Values methods, and each of these sends one
 * command for its trigger group. Server changes come back through OnUpdateObserver, which rebuilds
 * the lists, reselects and reloads the other controls. Trigger and mode values move through the
 * combo boxes only as display text, so the enum-to-text and text-to-enum maps must stay in step
 * with each other. The m_IsInitializing flag keeps values being loaded into the controls from
 * being sent back to the server as commands.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SoftwarePatterns;
// Use the GUISubject namespace to access the GUI observable nodes and entries
using GUISubject;
using HWServerConnection;
using VelmeTro;
using VelmeTro.GUI;

using LASLife.DesignerControls;
using BRABETIX;


namespace LASLife.Modules
{
	// Defines the widefield trigger settings of a sequence block.
    public class ModuleEPWidefieldTriggers : VelmeTro.GUI.LMSControlPanel
    {
        /// <summary>
        /// The designer control that holds every combo box, text box, check box and the close
        /// button. Every other method reads it, so CreateControls must run before any of them.
        /// </summary>
        private DesignerControls.EPWidefieldJobTriggerSettingsControl m_PanelControls;
        /// <summary>
        /// Observer of the registered block and camera entries. Its update handler is
        /// OnUpdateObserver, and Panel_HelpClicked uses its name. Dispose sets it to null after
        /// disposing it.
        /// </summary>
        private SoftwarePatterns.IObserver m_Observer;
        /// <summary>
        /// The block this panel edits. Its ElementID goes into every command, and its stored
        /// entries drive both the combo box selections and the other controls. It is set once, in
        /// the constructor.
        /// </summary>
        private ServerStateNode_ATL_SequenceBlockInfo m_CurrentBlock;
        /// <summary>
        /// While this is true, each SetTrigger*Values method returns at once, so the panel's own
        /// writes into the controls raise no commands. UpdateTriggerControls sets it for its own
        /// duration and then restores the previous value.
        /// </summary>
        private bool m_IsInitializing;

        /// <summary>
        /// The order of the calls matters. The controls must exist before events are attached and
        /// lists are filled. The lists must be filled before UpdateTriggerComboBox looks up the
        /// stored values' text in them. The observer must exist before a help click reads its name.
        /// </summary>
        public ModuleEPWidefieldTriggers(ServerStateNode_ATL_SequenceBlockInfo _CurrentBlock)
        {
            // while initializing we don't take care for the trigger changes
            m_IsInitializing = true;

            m_CurrentBlock = _CurrentBlock;
            InitModule();
            CreateControls();
            CreateObserver();
            // Events are attached before the lists are filled and selected, so those steps can
            // raise the handlers. The flag set above makes each of them return without sending.
            InstallControlEvents();
            InitTriggerList();
            UpdateTriggerComboBox();
            // UpdateTriggerControls saves the flag and restores it, so the flag stays true until
            // the line below.
            UpdateTriggerControls();

            // From here on, every user change to a control sends a command to the server.
            m_IsInitializing = false;
        }

        // ==========================================
        private void OnUpdateObserver(System.Object source, System.EventArgs e)
        {
            // Check whether the observer has been updated by a particular observable entry
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
            {
                // hide this window if the ATL mode changes
                this.Hide();
            }

            // The server's trigger or mode lists changed, so every combo box is rebuilt. Clearing
            // a combo box's items drops its selection. The selection is then restored from the
            // block's stored values.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoTrigger) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.TriggerInArray) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.TriggerOutArray) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.TriggerInModeArray) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.TriggerOutModeArray))
            {
                // Clearing and refilling can leave a combo box with SelectedIndex -1. Each
                // SetTrigger*Values method sends only when the indexes it reads are at least 0, so
                // no command is sent with an empty selection.
                this.InitTriggerList();
                // This also resets the enabled state of all six combo boxes from the block's type
                // and modes.
                this.UpdateTriggerComboBox();

            }

            // Only the stored trigger values of this block, or a forced update from the sequence
            // list, move the combo box selections here. A change to the available lists reselects
            // through the block above.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.ForceTriggerUpdate) ||
                m_Observer.HasEntryChanged(m_CurrentBlock.OutTriggerOnEnd) ||
                m_Observer.HasEntryChanged(m_CurrentBlock.OutTriggerOnStart) ||
                m_Observer.HasEntryChanged(m_CurrentBlock.TriggerOut) ||
                m_Observer.HasEntryChanged(m_CurrentBlock.TriggerIn))
            {
                // The selections are set through SelectedIndexWithoutEvent. This handler does not
                // set m_IsInitializing, so keeping the loaded values from being echoed back
                // depends on that setter not raising SelectedIndexChanged.
                UpdateTriggerComboBox();
            }

            // This runs on every update, whatever entry changed. Registered entries that are not
            // tested above, such as OutTriggerOnEnd_Description or CurrentSequenceList, therefore
            // still refresh the text boxes and check boxes. It also still runs after the ATL mode
            // branch has hidden the panel.
            UpdateTriggerControls();
        }

        /// <summary>
        /// Rebuilds all six combo box lists from the camera's four server arrays. Items appear in
        /// array order, and a value repeated in an array is added once for each time it appears.
        /// foreach unboxes each element to int, so every element must be a boxed int or the loop
        /// throws.
        /// </summary>
        protected void InitTriggerList()
        {
            // The lists are cleared first, so a repeat call from OnUpdateObserver replaces the old
            // items instead of adding to them.
            this.m_PanelControls.ComboBoxTriggerInMode.Items.Clear();
            this.m_PanelControls.ComboBoxTriggerOutMode.Items.Clear();
            this.m_PanelControls.ComboBoxTriggerIn.Items.Clear();
            this.m_PanelControls.ComboBoxTriggerOut.Items.Clear();
            this.m_PanelControls.ComboBoxTriggerOutOnStart.Items.Clear();
            this.m_PanelControls.ComboBoxTriggerOutOnEnd.Items.Clear();

            // The mode arrays feed the two mode boxes and the name arrays feed the four trigger
            // boxes. The on-start and on-end boxes have no mode list because their modes are
            // fixed.
            Array inModes = (Array)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.TriggerInModeArray.Get();
            Array outModes = (Array)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.TriggerOutModeArray.Get();
            Array InNames = (Array)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.TriggerInArray.Get();
            Array OutNames = (Array)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.TriggerOutArray.Get();

            foreach (int i in InNames)
            {
                BRABETIX.ETriggerQualifier eTrigger = (BRABETIX.ETriggerQualifier)i;
                // The no-trigger value is added as "None", the same text GetTriggerText gives for
                // it. A value that GetTriggerText does not list becomes an empty item, and
                // GetTriggerQualifier maps that back to eNoTrigger.
                if (BRABETIX.ETriggerQualifier.eNoTrigger != eTrigger)
                {
                    //	Get the trigger name associated with each trigger qualifier.
                    string strTriggerName = this.GetTriggerText(eTrigger);
                    //	Add the trigger to triggers.
                    this.m_PanelControls.ComboBoxTriggerIn.Items.Add(strTriggerName);
                }
                else
                {
                    // This "None" item is the one UpdateTriggerComboBox selects when the block's
                    // input trigger is eNoTrigger.
                    this.m_PanelControls.ComboBoxTriggerIn.Items.Add("None");
                }
            }

            // The output names fill three boxes at once, so the general, on-start and on-end
            // output boxes always offer the same list.
            foreach (int i in OutNames)
            {
                BRABETIX.ETriggerQualifier eTrigger = (BRABETIX.ETriggerQualifier)i;
                if (BRABETIX.ETriggerQualifier.eNoTrigger != eTrigger)
                {
                    //	Get the trigger name associated with each trigger qualifier.
                    string strTriggerName = this.GetTriggerText(eTrigger);
                    //	Add the trigger to the out triggers combo boxes.
                    this.m_PanelControls.ComboBoxTriggerOut.Items.Add(strTriggerName);
                    // For example, a TriggerOutArray holding eNoTrigger and eOutTrigger2 gives
                    // each of the three boxes the items "None" and "OUT 2", in that order.
                    this.m_PanelControls.ComboBoxTriggerOutOnStart.Items.Add(strTriggerName);
                    this.m_PanelControls.ComboBoxTriggerOutOnEnd.Items.Add(strTriggerName);
                }
                else
                {
                    //	Add the None string to trigger combo boxes.
                    this.m_PanelControls.ComboBoxTriggerOut.Items.Add("None");
                    // The three boxes are filled in step, so an item has the same index in each of
                    // them.
                    this.m_PanelControls.ComboBoxTriggerOutOnStart.Items.Add("None");
                    this.m_PanelControls.ComboBoxTriggerOutOnEnd.Items.Add("None");
                }
            }

            // The mode arrays are mapped the same way through GetTriggerModeText.
            // eWFTriggerModeNotSupported shows as "None", and GetTriggerModeQualifier reads "None"
            // back as that value. That value disables the matching trigger box.
            foreach (int i in inModes)
            {
                BRABETIX.EWFTriggerMode wfInMode = (BRABETIX.EWFTriggerMode)i;
                if (BRABETIX.EWFTriggerMode.eWFTriggerModeNotSupported != wfInMode)
                {
                    //	Check the input mode and add the text to the combo box.
                    string strModeName = this.GetTriggerModeText(wfInMode);
                    this.m_PanelControls.ComboBoxTriggerInMode.Items.Add(strModeName);

                }
                else
                {
                    // When this "None" item is selected, SetTriggerInValues disables
                    // ComboBoxTriggerIn.
                    this.m_PanelControls.ComboBoxTriggerInMode.Items.Add("None");
                }
            }

            foreach (int i in outModes)
            {
                BRABETIX.EWFTriggerMode wfOutMode = (BRABETIX.EWFTriggerMode)i;
                if (BRABETIX.EWFTriggerMode.eWFTriggerModeNotSupported != wfOutMode)
                {
                    //	Check the output mode and add the text to the combo box.
                    string strModeName = this.GetTriggerModeText(wfOutMode);
                    this.m_PanelControls.ComboBoxTriggerOutMode.Items.Add(strModeName);
                }
                else
                {
                    // When this "None" item is selected, SetTriggerOutValues disables
                    // ComboBoxTriggerOut.
                    this.m_PanelControls.ComboBoxTriggerOutMode.Items.Add("None");
                }
            }
        }

        // InitModule: Initializes the panel's name, title and help handling
        private void InitModule()
        {
            // The panel's Name is a fixed string, separate from the observer name used as the help
            // ID.
            this.Name = "ModuleEPWidefieldTriggers";
            this.Text = "Trigger Settings";
            this.HelpIcon = true;
            // The handler reads m_Observer, which exists only once CreateObserver has run later in
            // the constructor.
            this.HelpClicked += new EventHandler(this.Panel_HelpClicked);
        }

        // ==========================================
        private void Panel_HelpClicked(object sender, EventArgs e)
        {
            // The observer's name is published as the help ID. This handler dereferences
            // m_Observer, so it must not run after Dispose has set the observer to null.
            GUISubject.GUISubjectNode.Instance.HelpID.Set(m_Observer.Name);
            m_Observer.Update();
        }

        // ==========================================
        private void CreateObserver()
        {
            // The name passed here is the observer's name that Panel_HelpClicked publishes as the
            // help ID.
            m_Observer = SubjectManager.CreateObserver("ModuleEPJobTriggerSettings");
            // The handler is attached before any entry is registered, so no notification from a
            // registration is missed.
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);

            // The four stored trigger values registered here are the ones OnUpdateObserver tests
            // for reselection. The description entry is picked up only by the
            // UpdateTriggerControls call at the end of that handler.
            m_Observer.Register(m_CurrentBlock.OutTriggerOnEnd);
            m_Observer.Register(m_CurrentBlock.OutTriggerOnStart);
            m_Observer.Register(m_CurrentBlock.TriggerOut);
            m_Observer.Register(m_CurrentBlock.TriggerIn);
            m_Observer.Register(m_CurrentBlock.OutTriggerOnEnd_Description);

            // ForceTriggerUpdate lets the sequence list force a reselection. A change to ATLMode
            // hides the panel.
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.ForceTriggerUpdate);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
            // CurrentSequenceList is not tested in OnUpdateObserver, so a change to it only
            // refreshes the text boxes and check boxes.
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList);
            // A change to any of these camera channel entries rebuilds every combo box list in
            // OnUpdateObserver.
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoTrigger);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.TriggerInArray);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.TriggerOutArray);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.TriggerInModeArray);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.TriggerOutModeArray);

        }

        // ==========================================
        private void CreateControls()
        {
            // The inner control is created in code and added as the panel's only child control.
            this.m_PanelControls = new LASLife.DesignerControls.EPWidefieldJobTriggerSettingsControl();
            this.m_PanelControls.Name = "EPWidefieldJobTriggerSettingsControl";
            // The control sits 5 pixels from the left and 30 from the top. The panel is 10 pixels
            // wider than the control and 10 taller than the control's bottom edge, so a 400 by 300
            // control gives a 410 by 340 panel.
            m_PanelControls.Location = new Point(5, 30);
            this.Size = new Size(m_PanelControls.Width + 10, m_PanelControls.Bottom + 10);

            // This is added after the size is set. Size depends only on the control's own Width
            // and Bottom, not on its parent.
            this.Controls.Add(this.m_PanelControls);
        }

        /// <summary>
        /// Routes each control to the Set method of its trigger group, so any edit resends the
        /// whole group. The in trigger and in mode go to SetTriggerInValues, and the out trigger
        /// and out mode go to SetTriggerOutValues. The on-start controls go to
        /// SetTriggerOutOnStartValues, and the on-end controls go to SetTriggerOutOnEndValues.
        /// </summary>
        private void InstallControlEvents()
        {
            // Mode boxes resend together with their trigger box, because a command carries both
            // the trigger and its mode.
            this.m_PanelControls.ComboBoxTriggerInMode.SelectedIndexChanged += new System.EventHandler(this.ComboBoxInMode_SelectedIndexChanged);
            this.m_PanelControls.ComboBoxTriggerOutMode.SelectedIndexChanged += new System.EventHandler(this.ComboBoxOutMode_SelectedIndexChanged);
            this.m_PanelControls.ComboBoxTriggerIn.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTrigIn_SelectedIndexChanged);
            this.m_PanelControls.ComboBoxTriggerOutOnStart.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTrigOutOnStart_SelectedIndexChanged);
            this.m_PanelControls.ComboBoxTriggerOutOnEnd.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTrigOutOnEnd_SelectedIndexChanged);
            this.m_PanelControls.ComboBoxTriggerOut.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTrigOut_SelectedIndexChanged);
            // The description boxes send on TextSubmitted rather than on each text change, so a
            // description is sent only when the text box reports a submit.
            this.m_PanelControls.TextBoxDescriptionTrigIn.TextSubmitted += new System.EventHandler(this.TextBoxDescriptionTrigIn_TextSubmitted);
            this.m_PanelControls.TextBoxDescriptionTrigOutOnStart.TextSubmitted += new System.EventHandler(this.TextBoxDescriptionTrigOutOnStart_TextSubmitted);
            this.m_PanelControls.TextBoxDescriptionTrigOutOnEnd.TextSubmitted += new System.EventHandler(this.TextBoxDescriptionTrigOutOnEnd_TextSubmitted);
            this.m_PanelControls.TextBoxDescriptionTrigOut.TextSubmitted += new System.EventHandler(this.TextBoxDescriptionTrigOut_TextSubmitted);
            // Each group has a record-in-event-list box and a show-in-graph box. Their Checked
            // state is sent with the rest of the group.
            this.m_PanelControls.CheckBoxRecEventTrigIn.CheckedChanged += new System.EventHandler(this.CheckBoxRecEventTrigIn_CheckedChanged);
            this.m_PanelControls.CheckBoxRecEventTrigOutStart.CheckedChanged += new System.EventHandler(this.CheckBoxRecEventTrigOutStart_CheckedChanged);
            this.m_PanelControls.CheckBoxRecEventTrigOutEnd.CheckedChanged += new System.EventHandler(this.CheckBoxRecEventTrigOutEnd_CheckedChanged);
            this.m_PanelControls.CheckBoxRecEventTrigOut.CheckedChanged += new System.EventHandler(this.CheckBoxRecEventTrigOut_CheckedChanged);
            this.m_PanelControls.CheckBoxShowGraphTrigIn.CheckedChanged += new System.EventHandler(this.CheckBoxShowGraphTrigIn_CheckedChanged);
            this.m_PanelControls.CheckBoxShowGraphTrigOutStart.CheckedChanged += new System.EventHandler(this.CheckBoxShowGraphTrigOutStart_CheckedChanged);
            this.m_PanelControls.CheckBoxShowGraphTrigOutEnd.CheckedChanged += new System.EventHandler(this.CheckBoxShowGraphTrigOutEnd_CheckedChanged);
            this.m_PanelControls.CheckBoxShowGraphTrigOut.CheckedChanged += new System.EventHandler(this.CheckBoxShowGraphTrigOut_CheckedChanged);

            // The close button is the only control here that does not send a command.
            this.m_PanelControls.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
        }

        // ==========================================
        private void ButtonClose_Click(System.Object sender, System.EventArgs e)
        {
            // The close event goes out while the panel is still intact. Dispose(true) then runs
            // the override below, which disposes the observer before the base dispose.
            this.SendCloseEvent();
            this.Dispose(true);
        }

        // ==========================================
        // event handling for the trigger in mode combo box
        private void ComboBoxInMode_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // Sends the full in-trigger group, which includes the trigger box selection just
            // changed.
            SetTriggerInValues();
        }

        // ==========================================
        // event handling for the trigger out mode combo box
        private void ComboBoxOutMode_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // The out-mode box shares its send path with the out-trigger box below.
            SetTriggerOutValues();
        }

        // ==========================================
        // event handling for the trigger in combo box
        private void ComboBoxTrigIn_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            SetTriggerInValues();
        }

        // ==========================================
        // event handling for the trigger out on start combo box
        private void ComboBoxTrigOutOnStart_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // Only the on-start group is sent, and the other three groups are left unchanged.
            SetTriggerOutOnStartValues();
        }

        // ==========================================
        // event handling for the trigger out on end combo box
        private void ComboBoxTrigOutOnEnd_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // Only the on-end group is sent.
            SetTriggerOutOnEndValues();
        }

        // ==========================================
        // event handling for the trigger out combo box
        private void ComboBoxTrigOut_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            SetTriggerOutValues();
        }

        // ==========================================
        private void TextBoxDescriptionTrigIn_TextSubmitted(System.Object sender, System.EventArgs e)
        {
            // The description is sent together with the current trigger and mode selections, so it
            // needs both in boxes to have a selection.
            SetTriggerInValues();
        }

        // ==========================================
        private void TextBoxDescriptionTrigOutOnStart_TextSubmitted(System.Object sender, System.EventArgs e)
        {
            // The description of the on-start trigger, sent with its fixed mode.
            SetTriggerOutOnStartValues();
        }

        // ==========================================
        private void TextBoxDescriptionTrigOutOnEnd_TextSubmitted(System.Object sender, System.EventArgs e)
        {
            SetTriggerOutOnEndValues();
        }

        // ==========================================
        private void TextBoxDescriptionTrigOut_TextSubmitted(System.Object sender, System.EventArgs e)
        {
            SetTriggerOutValues();
        }

        // ==========================================
        private void CheckBoxRecEventTrigIn_CheckedChanged(object sender, System.EventArgs e)
        {
            // Check box changes made by UpdateTriggerControls also reach here, and the flag check
            // in the Set method stops them.
            SetTriggerInValues();
        }

        // ==========================================
        private void CheckBoxRecEventTrigOutStart_CheckedChanged(object sender, System.EventArgs e)
        {
            SetTriggerOutOnStartValues();
        }

        // ==========================================
        private void CheckBoxRecEventTrigOutEnd_CheckedChanged(object sender, System.EventArgs e)
        {
            SetTriggerOutOnEndValues();
        }

        // ==========================================
        private void CheckBoxRecEventTrigOut_CheckedChanged(object sender, System.EventArgs e)
        {
            SetTriggerOutValues();
        }

        // ==========================================
        private void CheckBoxShowGraphTrigIn_CheckedChanged(object sender, System.EventArgs e)
        {
            SetTriggerInValues();
        }

        // ==========================================
        private void CheckBoxShowGraphTrigOutStart_CheckedChanged(object sender, System.EventArgs e)
        {
            SetTriggerOutOnStartValues();
        }

        // ==========================================
        private void CheckBoxShowGraphTrigOutEnd_CheckedChanged(object sender, System.EventArgs e)
        {
            SetTriggerOutOnEndValues();
        }

        // ==========================================
        private void CheckBoxShowGraphTrigOut_CheckedChanged(object sender, System.EventArgs e)
        {
            SetTriggerOutValues();
        }

        // ==========================================
        private void SetTriggerInValues()
        {

            // Sends the in-trigger group of this block. Nothing is sent while loading, when the
            // trigger box or the mode box has no selection, or when the current sequence list is
            // empty.
            if (m_IsInitializing) return;

            // Both selections are needed because the command carries the trigger and its mode
            // together.
            if (this.m_PanelControls.ComboBoxTriggerIn.SelectedIndex >= 0 && this.m_PanelControls.ComboBoxTriggerInMode.SelectedIndex >= 0)
            {

                // The items hold display text. Mapping it back gives the enum: "IN 2" gives
                // eInTrigger2, and an empty or unknown item gives eNoTrigger.
                string strTrigger = (string)this.m_PanelControls.ComboBoxTriggerIn.Items[this.m_PanelControls.ComboBoxTriggerIn.SelectedIndex];
                BRABETIX.ETriggerQualifier eTrigger = this.GetTriggerQualifier(strTrigger);
                // An empty sequence list stops the send, the same guard UpdateTriggerComboBox uses
                // before reading the block.
                int nSequenceCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;

                if (nSequenceCount > 0)
                {
                    ServerStateNode_ATL_SequenceBlockInfo blockInfo = (ServerStateNode_ATL_SequenceBlockInfo)m_CurrentBlock;
                    // ElementID is unboxed as uint, so the entry must hold a uint or the cast
                    // throws outside the try below.
                    uint luBlockID = (uint)blockInfo.ElementID.Get();
                    BRABETIX.EWFTriggerMode InMode = this.GetTriggerModeQualifier((string)this.m_PanelControls.ComboBoxTriggerInMode.Items[this.m_PanelControls.ComboBoxTriggerInMode.SelectedIndex]);
                    string strDescriptionTrigger = this.m_PanelControls.TextBoxDescriptionTrigIn.Text;

                    Command_ATL_Sequence_SetInTrigger CmdSetInTrigger = new Command_ATL_Sequence_SetInTrigger();
                    // BlockIDOfSequence is read from the sequence list at the moment of sending,
                    // while ElementID identifies this panel's own block.
                    CmdSetInTrigger.BlockIDOfSequence = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();

                    CmdSetInTrigger.ElementID = luBlockID;
                    CmdSetInTrigger.Trigger = (int)eTrigger;
                    CmdSetInTrigger.TriggerMode = (int)InMode;
                    CmdSetInTrigger.Description = strDescriptionTrigger;
                    // The check boxes are sent as they stand, so a change to any one control also
                    // resends the others in the group.
                    CmdSetInTrigger.bShowInGraph = this.m_PanelControls.CheckBoxShowGraphTrigIn.Checked;
                    CmdSetInTrigger.bRecordInEventList = this.m_PanelControls.CheckBoxRecEventTrigIn.Checked;
                    try
                    {
                        // This is set inside the try and before Do, so the trigger box is disabled
                        // for mode "None" even if the command then fails. Choosing "None" as the
                        // mode still sends the trigger currently selected.
                        m_PanelControls.ComboBoxTriggerIn.Enabled = (InMode != BRABETIX.EWFTriggerMode.eWFTriggerModeNotSupported);
                        // A failed command shows the exception text in a message box and is not
                        // rethrown. The controls keep the user's choice until an observer update
                        // reloads them.
                        CmdSetInTrigger.Do();
                    }
                    catch (System.Exception ex)
                    {
                        // The message box shows the full exception text, including the stack
                        // trace, because ToString is used.
                        VelmeTro.GUI.RALVONOMessageBox.Show(ex.ToString());
                    }
                }
            }
        }

        // ==========================================
        private void SetTriggerOutOnStartValues()
        {

            // Unlike the general groups, only the trigger box needs a selection, because this
            // trigger has no mode box.
            if (m_IsInitializing) return;

            if (this.m_PanelControls.ComboBoxTriggerOutOnStart.SelectedIndex >= 0)
            {
                // The same text-to-enum lookup as in SetTriggerInValues, applied to the on-start
                // box.
                string strTrigger = (string)this.m_PanelControls.ComboBoxTriggerOutOnStart.Items[this.m_PanelControls.ComboBoxTriggerOutOnStart.SelectedIndex];
                BRABETIX.ETriggerQualifier eTrigger = this.GetTriggerQualifier(strTrigger);
                int nSequenceCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;

                if (nSequenceCount > 0)
                {
                    ServerStateNode_ATL_SequenceBlockInfo blockInfo = (ServerStateNode_ATL_SequenceBlockInfo)m_CurrentBlock;
                    uint luBlockID = (uint)blockInfo.ElementID.Get();
                    string strDescriptionTrigger = this.m_PanelControls.TextBoxDescriptionTrigOutOnStart.Text;

                    Command_ATL_Sequence_SetOutTriggerOnStart CmdSetOutTriggerOnStart = new Command_ATL_Sequence_SetOutTriggerOnStart();
                    CmdSetOutTriggerOnStart.BlockIDOfSequence = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                    CmdSetOutTriggerOnStart.ElementID = luBlockID;
                    CmdSetOutTriggerOnStart.Trigger = (int)eTrigger;
                    // The mode is always First Start and is not read from any control.
                    CmdSetOutTriggerOnStart.TriggerMode = (int)BRABETIX.EWFTriggerMode.eWFTriggerModeFirstOnStart;
                    CmdSetOutTriggerOnStart.Description = strDescriptionTrigger;
                    CmdSetOutTriggerOnStart.bShowInGraph = this.m_PanelControls.CheckBoxShowGraphTrigOutStart.Checked;
                    CmdSetOutTriggerOnStart.bRecordInEventList = this.m_PanelControls.CheckBoxRecEventTrigOutStart.Checked;
                    try
                    {
                        // Only the on-start trigger is sent, and no combo box is enabled or
                        // disabled here.
                        CmdSetOutTriggerOnStart.Do();
                    }
                    catch (System.Exception ex)
                    {
                        VelmeTro.GUI.RALVONOMessageBox.Show(ex.ToString());
                    }
                }
            }
        }

        // ==========================================
        private void SetTriggerOutOnEndValues()
        {
            // Same flow as SetTriggerOutOnStartValues, applied to the on-end controls.
            if (m_IsInitializing) return;

            if (this.m_PanelControls.ComboBoxTriggerOutOnEnd.SelectedIndex >= 0)
            {
                string strTrigger = (string)this.m_PanelControls.ComboBoxTriggerOutOnEnd.Items[this.m_PanelControls.ComboBoxTriggerOutOnEnd.SelectedIndex];
                BRABETIX.ETriggerQualifier eTrigger = this.GetTriggerQualifier(strTrigger);
                int nSequenceCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;

                if (nSequenceCount > 0)
                {
                    ServerStateNode_ATL_SequenceBlockInfo blockInfo = (ServerStateNode_ATL_SequenceBlockInfo)m_CurrentBlock;
                    uint luBlockID = (uint)blockInfo.ElementID.Get();
                    string strDescriptionTrigger = this.m_PanelControls.TextBoxDescriptionTrigOutOnEnd.Text;

                    Command_ATL_Sequence_SetOutTriggerOnEnd CmdSetOutTriggerOnEnd = new Command_ATL_Sequence_SetOutTriggerOnEnd();
                    CmdSetOutTriggerOnEnd.BlockIDOfSequence = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                    CmdSetOutTriggerOnEnd.ElementID = luBlockID;
                    CmdSetOutTriggerOnEnd.Trigger = (int)eTrigger;
                    // The mode is always Last End for this trigger.
                    CmdSetOutTriggerOnEnd.TriggerMode = (int)BRABETIX.EWFTriggerMode.eWFTriggerModeLastOnEnd;
                    CmdSetOutTriggerOnEnd.Description = strDescriptionTrigger;
                    CmdSetOutTriggerOnEnd.bShowInGraph = this.m_PanelControls.CheckBoxShowGraphTrigOutEnd.Checked;
                    CmdSetOutTriggerOnEnd.bRecordInEventList = this.m_PanelControls.CheckBoxRecEventTrigOutEnd.Checked;
                    try
                    {
                        // Failures are shown the same way as for the other groups and are not
                        // rethrown.
                        CmdSetOutTriggerOnEnd.Do();
                    }
                    catch (System.Exception ex)
                    {
                        VelmeTro.GUI.RALVONOMessageBox.Show(ex.ToString());
                    }

                }
            }
        }

        // ==========================================
        private void SetTriggerOutValues()
        {

            // Sends the general out-trigger group. It needs selections in both the out-trigger and
            // out-mode boxes and a non-empty sequence list.
            if (m_IsInitializing) return;

            if (this.m_PanelControls.ComboBoxTriggerOutMode.SelectedIndex >= 0 && this.m_PanelControls.ComboBoxTriggerOut.SelectedIndex >= 0)
            {

                string strTrigger = (string)this.m_PanelControls.ComboBoxTriggerOut.Items[this.m_PanelControls.ComboBoxTriggerOut.SelectedIndex];
                BRABETIX.ETriggerQualifier eTrigger = this.GetTriggerQualifier(strTrigger);
                int nSequenceCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;

                if (nSequenceCount > 0)
                {
                    ServerStateNode_ATL_SequenceBlockInfo blockInfo = (ServerStateNode_ATL_SequenceBlockInfo)m_CurrentBlock;
                    uint luBlockID = (uint)blockInfo.ElementID.Get();
                    // The mode text is mapped back through GetTriggerModeQualifier, so "Each"
                    // gives eWFTriggerModeEach and unknown text gives eWFTriggerModeNotSupported.
                    BRABETIX.EWFTriggerMode OutMode = this.GetTriggerModeQualifier((string)this.m_PanelControls.ComboBoxTriggerOutMode.Items[this.m_PanelControls.ComboBoxTriggerOutMode.SelectedIndex]);
                    string strDescriptionTrigger = this.m_PanelControls.TextBoxDescriptionTrigOut.Text;

                    Command_ATL_Sequence_SetOutTrigger CmdSetOutTrigger = new Command_ATL_Sequence_SetOutTrigger();
                    // The same sequence and element pairing as in the other three send methods.
                    CmdSetOutTrigger.BlockIDOfSequence = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                    CmdSetOutTrigger.ElementID = luBlockID;
                    CmdSetOutTrigger.Trigger = (int)eTrigger;
                    CmdSetOutTrigger.TriggerMode = (int)OutMode;
                    CmdSetOutTrigger.Description = strDescriptionTrigger;
                    CmdSetOutTrigger.bShowInGraph = this.m_PanelControls.CheckBoxShowGraphTrigOut.Checked;
                    CmdSetOutTrigger.bRecordInEventList = this.m_PanelControls.CheckBoxRecEventTrigOut.Checked;

                    try
                    {
                        // This mirrors the in-trigger case: mode "None" disables
                        // ComboBoxTriggerOut before Do, whether or not Do succeeds.
                        this.m_PanelControls.ComboBoxTriggerOut.Enabled = (OutMode != BRABETIX.EWFTriggerMode.eWFTriggerModeNotSupported);
                        CmdSetOutTrigger.Do();
                    }
                    catch (System.Exception ex)
                    {
                        VelmeTro.GUI.RALVONOMessageBox.Show(ex.ToString());
                    }
                }
            }
        }

        // ==========================================
        // Call this function to initialize the in and out triggers
        protected void UpdateTriggerControls()
        {
            // Trace any exception raised while updating
            bool bWasInitializing = m_IsInitializing;
            // The previous flag value is restored in finally. A call from the constructor leaves
            // the flag true, and a call from OnUpdateObserver leaves it false again, even after an
            // exception.
            m_IsInitializing = true;
            try
            {
                // trigger In Controls
                this.m_PanelControls.TextBoxDescriptionTrigIn.Text = (string)m_CurrentBlock.TriggerIn_Description.Get();
                // Setting Checked here can raise CheckedChanged, whose SetTrigger*Values method
                // returns early while m_IsInitializing is set.
                this.m_PanelControls.CheckBoxShowGraphTrigIn.Checked = (bool)m_CurrentBlock.TriggerIn_ShowInGraph.Get();
                // If the entry holds null or a non-bool, the unboxing cast throws. The catch below
                // logs it, and every control after that point keeps its old value.
                this.m_PanelControls.CheckBoxRecEventTrigIn.Checked = (bool)m_CurrentBlock.TriggerIn_RecordInEventList.Get();

                // trigger Out on start Controls
                this.m_PanelControls.TextBoxDescriptionTrigOutOnStart.Text = (string)m_CurrentBlock.OutTriggerOnStart_Description.Get();
                // The on-start controls are loaded from the OutTriggerOnStart_* entries, which
                // SetTriggerOutOnStartValues writes through its command.
                this.m_PanelControls.CheckBoxShowGraphTrigOutStart.Checked = (bool)m_CurrentBlock.OutTriggerOnStart_ShowInGraph.Get();
                this.m_PanelControls.CheckBoxRecEventTrigOutStart.Checked = (bool)m_CurrentBlock.OutTriggerOnStart_RecordInEventList.Get();

                // trigger Out on End Controls
                this.m_PanelControls.TextBoxDescriptionTrigOutOnEnd.Text = (string)m_CurrentBlock.OutTriggerOnEnd_Description.Get();
                // The on-end controls follow the same pattern with the OutTriggerOnEnd_* entries.
                this.m_PanelControls.CheckBoxShowGraphTrigOutEnd.Checked = (bool)m_CurrentBlock.OutTriggerOnEnd_ShowInGraph.Get();
                this.m_PanelControls.CheckBoxRecEventTrigOutEnd.Checked = (bool)m_CurrentBlock.OutTriggerOnEnd_RecordInEventList.Get();

                // trigger Out Control
                this.m_PanelControls.TextBoxDescriptionTrigOut.Text = (string)m_CurrentBlock.TriggerOut_Description.Get();
                this.m_PanelControls.CheckBoxShowGraphTrigOut.Checked = (bool)m_CurrentBlock.TriggerOut_ShowInGraph.Get();
                // These are the last controls loaded, so they are the first to keep stale values
                // if an earlier cast fails.
                this.m_PanelControls.CheckBoxRecEventTrigOut.Checked = (bool)m_CurrentBlock.TriggerOut_RecordInEventList.Get();
            }
            catch (System.Exception e)
            {
                // Exceptions are traced and written to the console but not rethrown, so a failed
                // reload does not stop the constructor or the observer handler.
                DebugSystem.Trace(e.ToString());
                Console.WriteLine("Exception :" + e.Message);
            }
            finally
            {
                // This is restored rather than set to false, so a call made during construction
                // does not end the loading phase early.
                m_IsInitializing = bWasInitializing;
            }
        }

        //	UpdateTriggerComboBox:	This function updates the trigger comboboxes.
        protected void UpdateTriggerComboBox()
        {

            // Trace any exception raised while updating
            try
            {
                // The same variable holds the lookup result for each combo box in turn.
                int Index = 0;
                // With an empty sequence list the block is not read at all. The combo boxes then
                // keep their current selections and enabled states.
                int nSequenceCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;

                if (nSequenceCount > 0)
                {
                    ServerStateNode_ATL_SequenceBlockInfo blockInfo = (ServerStateNode_ATL_SequenceBlockInfo)m_CurrentBlock;
                    // Get parameters from the current block.
                    BRABETIX.ETriggerQualifier eTriggerIn = (BRABETIX.ETriggerQualifier)(int)blockInfo.TriggerIn.Get();
                    // Each entry is unboxed as int and then cast to the enum. A null or non-int
                    // entry throws, and the catch below skips the rest of the method.
                    BRABETIX.ETriggerQualifier eTriggerOut = (BRABETIX.ETriggerQualifier)(int)blockInfo.TriggerOut.Get();
                    BRABETIX.ETriggerQualifier eTriggerStart = (BRABETIX.ETriggerQualifier)(int)blockInfo.OutTriggerOnStart.Get();
                    BRABETIX.ETriggerQualifier eTriggerEnd = (BRABETIX.ETriggerQualifier)(int)blockInfo.OutTriggerOnEnd.Get();
                    BRABETIX.EWFTriggerMode InMode = (BRABETIX.EWFTriggerMode)(int)blockInfo.TriggerInMode.Get();
                    BRABETIX.EWFTriggerMode OutMode = (BRABETIX.EWFTriggerMode)(int)blockInfo.TriggerOutMode.Get();
                    bool bEnable = true;

                    // A CameraSetting block has all six boxes disabled. Every other block type
                    // enables them before the mode checks further down.
                    if (BRABETIX.EATLBlockType.CameraSetting == (BRABETIX.EATLBlockType)(int)blockInfo.Type.Get())
                    {
                        bEnable = false;
                    };
                    // The trigger-in and trigger-out boxes set here may be disabled again below,
                    // depending on their modes.
                    this.m_PanelControls.ComboBoxTriggerInMode.Enabled = bEnable;
                    this.m_PanelControls.ComboBoxTriggerOutMode.Enabled = bEnable;
                    this.m_PanelControls.ComboBoxTriggerIn.Enabled = bEnable;
                    this.m_PanelControls.ComboBoxTriggerOut.Enabled = bEnable;
                    this.m_PanelControls.ComboBoxTriggerOutOnStart.Enabled = bEnable;
                    this.m_PanelControls.ComboBoxTriggerOutOnEnd.Enabled = bEnable;

                    //	Get description of the selected parameters.
                    string strModeIn = this.GetTriggerModeText(InMode);
                    // Each text must equal an item added by InitTriggerList, because the selection
                    // is found by matching text.
                    string strModeOut = this.GetTriggerModeText(OutMode);
                    string strTriggerIn = this.GetTriggerText(eTriggerIn);
                    string strTriggerOut = this.GetTriggerText(eTriggerOut);
                    string strTriggerStart = this.GetTriggerText(eTriggerStart);
                    string strTriggerEnd = this.GetTriggerText(eTriggerEnd);

                    // set the selection in the comboboxes
                    Index = this.m_PanelControls.ComboBoxTriggerInMode.Items.IndexOf(strModeIn);
                    // IndexOf returns -1 when the stored value's text is not in the server's
                    // current list, for example when a stored trigger is missing from
                    // TriggerOutArray.
                    this.m_PanelControls.ComboBoxTriggerInMode.SelectedIndexWithoutEvent = Index;

                    Index = this.m_PanelControls.ComboBoxTriggerOutMode.Items.IndexOf(strModeOut);
                    // The out-mode box is matched the same way, from the block's TriggerOutMode
                    // entry.
                    this.m_PanelControls.ComboBoxTriggerOutMode.SelectedIndexWithoutEvent = Index;

                    Index = this.m_PanelControls.ComboBoxTriggerIn.Items.IndexOf(strTriggerIn);
                    this.m_PanelControls.ComboBoxTriggerIn.SelectedIndexWithoutEvent = Index;

                    Index = this.m_PanelControls.ComboBoxTriggerOut.Items.IndexOf(strTriggerOut);
                    // The three out-trigger boxes hold the same list, so each of them can select
                    // any stored out trigger.
                    this.m_PanelControls.ComboBoxTriggerOut.SelectedIndexWithoutEvent = Index;

                    Index = this.m_PanelControls.ComboBoxTriggerOutOnStart.Items.IndexOf(strTriggerStart);
                    this.m_PanelControls.ComboBoxTriggerOutOnStart.SelectedIndexWithoutEvent = Index;

                    Index = this.m_PanelControls.ComboBoxTriggerOutOnEnd.Items.IndexOf(strTriggerEnd);
                    // The on-end box is matched from OutTriggerOnEnd. Its fixed mode is not shown
                    // in any box.
                    this.m_PanelControls.ComboBoxTriggerOutOnEnd.SelectedIndexWithoutEvent = Index;

                    // This runs after the block type check. For a CameraSetting block the trigger
                    // combo box stays disabled whatever the mode.
                    if (BRABETIX.EWFTriggerMode.eWFTriggerModeNotSupported == InMode)
                        this.m_PanelControls.ComboBoxTriggerIn.Enabled = false;
                    else
                        this.m_PanelControls.ComboBoxTriggerIn.Enabled = bEnable;

                    // Mode "None" disables only the trigger box, which matches what
                    // SetTriggerOutValues does when the user picks that mode.
                    if (BRABETIX.EWFTriggerMode.eWFTriggerModeNotSupported == OutMode)
                        this.m_PanelControls.ComboBoxTriggerOut.Enabled = false;
                    else
                        this.m_PanelControls.ComboBoxTriggerOut.Enabled = bEnable;
                }
            }
            catch (System.Exception e)
            {
                // A failure part way through leaves some boxes with updated selections and others
                // with their old ones.
                DebugSystem.Trace(e.ToString());
                Console.WriteLine("Exception :" + e.Message);
            }
        }

        // ==========================================
        private string GetTriggerText(BRABETIX.ETriggerQualifier eTrigger)
        {
            // Turns a trigger enum into the text shown in the combo boxes. Each label must match
            // one in GetTriggerQualifier exactly, because the two maps are used together.
            string strRetTriggerName = "";

            // Labels follow the qualifier names and not the order of the cases. "IN 5" and "IN 6"
            // are listed after the outputs, but they still give "IN" text.
            switch (eTrigger)
            {
                case BRABETIX.ETriggerQualifier.eNoTrigger:
                    strRetTriggerName = "None";
                    break;
                case BRABETIX.ETriggerQualifier.eInTrigger1:
                    strRetTriggerName = "IN 1";
                    break;
                case BRABETIX.ETriggerQualifier.eInTrigger2:
                    strRetTriggerName = "IN 2";
                    break;
                case BRABETIX.ETriggerQualifier.eInTrigger3:
                    strRetTriggerName = "IN 3";
                    break;
                case BRABETIX.ETriggerQualifier.eInTrigger4:
                    strRetTriggerName = "IN 4";
                    break;
                case BRABETIX.ETriggerQualifier.eOutTrigger1:
                    strRetTriggerName = "OUT 1";
                    break;
                case BRABETIX.ETriggerQualifier.eOutTrigger2:
                    strRetTriggerName = "OUT 2";
                    break;
                case BRABETIX.ETriggerQualifier.eOutTrigger3:
                    strRetTriggerName = "OUT 3";
                    break;
                case BRABETIX.ETriggerQualifier.eOutTrigger4:
                    strRetTriggerName = "OUT 4";
                    break;
                case BRABETIX.ETriggerQualifier.eOutTrigger5:
                    strRetTriggerName = "OUT 5";
                    break;
                case BRABETIX.ETriggerQualifier.eOutTrigger6:
                    strRetTriggerName = "OUT 6";
                    break;
                case BRABETIX.ETriggerQualifier.eOutTrigger7:
                    strRetTriggerName = "OUT 7";
                    break;
                case BRABETIX.ETriggerQualifier.eOutTrigger8:
                    strRetTriggerName = "OUT 8";
                    break;
                case BRABETIX.ETriggerQualifier.eInTrigger5:
                    strRetTriggerName = "IN 5";
                    break;
                case BRABETIX.ETriggerQualifier.eInTrigger6:
                    strRetTriggerName = "IN 6";
                    break;
                default:
                    // An unlisted value gives an empty string. GetTriggerQualifier reads that back
                    // as eNoTrigger, so such a value round-trips to no trigger.
                    strRetTriggerName = "";
                    break;
            }
            return strRetTriggerName;
        }

        // ==========================================
        // Get the trigger qualifier from the trigger name.
        private BRABETIX.ETriggerQualifier GetTriggerQualifier(string strTriggerName)
        {
            // String.Compare on two strings is case- and culture-sensitive, so "in 1" matches
            // nothing and gives eNoTrigger. A null name also matches nothing and gives eNoTrigger.
            BRABETIX.ETriggerQualifier eRetTrigger = BRABETIX.ETriggerQualifier.eNoTrigger;

            if (String.Compare(strTriggerName, "None") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eNoTrigger;
            }
            else if (String.Compare(strTriggerName, "IN 1") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eInTrigger1;
            }
            else if (String.Compare(strTriggerName, "IN 2") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eInTrigger2;
            }
            else if (String.Compare(strTriggerName, "IN 3") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eInTrigger3;
            }
            else if (String.Compare(strTriggerName, "IN 4") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eInTrigger4;
            }
            else if (String.Compare(strTriggerName, "IN 5") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eInTrigger5;
            }
            else if (String.Compare(strTriggerName, "IN 6") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eInTrigger6;
            }
            else if (String.Compare(strTriggerName, "OUT 1") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eOutTrigger1;
            }
            else if (String.Compare(strTriggerName, "OUT 2") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eOutTrigger2;
            }
            else if (String.Compare(strTriggerName, "OUT 3") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eOutTrigger3;
            }
            else if (String.Compare(strTriggerName, "OUT 4") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eOutTrigger4;
            }
            else if (String.Compare(strTriggerName, "OUT 5") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eOutTrigger5;
            }
            else if (String.Compare(strTriggerName, "OUT 6") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eOutTrigger6;
            }
            else if (String.Compare(strTriggerName, "OUT 7") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eOutTrigger7;
            }
            else if (String.Compare(strTriggerName, "OUT 8") == 0)
            {
                eRetTrigger = BRABETIX.ETriggerQualifier.eOutTrigger8;
            }
            else
            {
                // All text that matches no label, including the empty string, is treated as no
                // trigger.
                eRetTrigger = BRABETIX.ETriggerQualifier.eNoTrigger;
            }
            return eRetTrigger;
        }

        // ==========================================
        private string GetTriggerModeText(BRABETIX.EWFTriggerMode eTrigger)
        {
            // Turns a mode enum into its combo box text. This must stay the exact inverse of
            // GetTriggerModeQualifier.
            string strRetTriggerName = "";

            switch (eTrigger)
            {
                // NotSupported shows as "None". This text is what the Set methods and
                // UpdateTriggerComboBox use to decide whether a trigger box is disabled.
                case BRABETIX.EWFTriggerMode.eWFTriggerModeNotSupported:
                    strRetTriggerName = "None";
                    break;
                case BRABETIX.EWFTriggerMode.eWFTriggerModeFirst:
                    strRetTriggerName = "First";
                    break;
                case BRABETIX.EWFTriggerMode.eWFTriggerModeEach:
                    strRetTriggerName = "Each";
                    break;
                case BRABETIX.EWFTriggerMode.eWFTriggerModeFirstOnStart:
                    strRetTriggerName = "First Start";
                    break;
                case BRABETIX.EWFTriggerMode.eWFTriggerModeEachOnStart:
                    strRetTriggerName = "Each Start";
                    break;
                case BRABETIX.EWFTriggerMode.eWFTriggerModeEachOnEnd:
                    strRetTriggerName = "Each End";
                    break;
                case BRABETIX.EWFTriggerMode.eWFTriggerModeLastOnEnd:
                    strRetTriggerName = "Last End";
                    break;
                default:
                    // An unlisted mode gives an empty string, which GetTriggerModeQualifier maps
                    // to eWFTriggerModeNotSupported.
                    strRetTriggerName = "";
                    break;
            }
            return strRetTriggerName;
        }

        // ==========================================
        // Get the trigger qualifier from the trigger Name.
        private BRABETIX.EWFTriggerMode GetTriggerModeQualifier(string strTriggerName)
        {

            // Unknown, empty or null text gives eWFTriggerModeNotSupported, the same value "None"
            // gives.
            BRABETIX.EWFTriggerMode eRetTrigger = BRABETIX.EWFTriggerMode.eWFTriggerModeNotSupported;
            // "Last End" and "Each End" are tested in a different order from the switch in
            // GetTriggerModeText, but each text still maps back to its own mode.
            if (String.Compare(strTriggerName, "None") == 0)
            {
                eRetTrigger = BRABETIX.EWFTriggerMode.eWFTriggerModeNotSupported;
            }
            else if (String.Compare(strTriggerName, "First") == 0)
            {
                eRetTrigger = BRABETIX.EWFTriggerMode.eWFTriggerModeFirst;
            }
            else if (String.Compare(strTriggerName, "Each") == 0)
            {
                eRetTrigger = BRABETIX.EWFTriggerMode.eWFTriggerModeEach;
            }
            else if (String.Compare(strTriggerName, "First Start") == 0)
            {
                eRetTrigger = BRABETIX.EWFTriggerMode.eWFTriggerModeFirstOnStart;
            }
            else if (String.Compare(strTriggerName, "Each Start") == 0)
            {
                eRetTrigger = BRABETIX.EWFTriggerMode.eWFTriggerModeEachOnStart;
            }
            else if (String.Compare(strTriggerName, "Last End") == 0)
            {
                eRetTrigger = BRABETIX.EWFTriggerMode.eWFTriggerModeLastOnEnd;
            }
            else if (String.Compare(strTriggerName, "Each End") == 0)
            {
                eRetTrigger = BRABETIX.EWFTriggerMode.eWFTriggerModeEachOnEnd;
            }
            else
            {
                eRetTrigger = BRABETIX.EWFTriggerMode.eWFTriggerModeNotSupported;
            }
            return eRetTrigger;
        }

        // ==========================================
        // Fetch the trigger enumeration given a combo box index.
        private BRABETIX.ETriggerQualifier GetTriggerQualifier(VelmeTro.GUI.LMSComboBox combo)
        {
            // With no selection this returns eNoTrigger. Otherwise it uses the same text lookup as
            // the string overload.
            if (combo.SelectedIndex >= 0)
            {
                string text = (string)combo.Items[combo.SelectedIndex];
                ETriggerQualifier eTrigger = GetTriggerQualifier(text);
                return eTrigger;
            }
            return BRABETIX.ETriggerQualifier.eNoTrigger;
        }

        protected override void Dispose(bool disposing)
        {
            // Setting the field to null makes a second Dispose call skip the observer, and
            // base.Dispose runs in every case.
            if (null != m_Observer)
            {
                m_Observer.Dispose();
                m_Observer = null;
            }
            base.Dispose(disposing);
        }

    }
}
