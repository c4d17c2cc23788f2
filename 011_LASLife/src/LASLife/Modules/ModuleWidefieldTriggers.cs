/*
 * Shows one sequence block's widefield trigger settings in four combo boxes (input line, output
 * line, input mode, output mode) and sends each user change to the server as a set-in or set-out
 * trigger command for that block. The constructor builds the child panel, wires the four selection
 * handlers, fills the lists from the camera channel arrays and then selects the block's current
 * values. The combo items are display strings, so every value passes through the text and enum
 * mapping methods in both directions. The handlers and UpdateTrigger share the panel controls,
 * m_CurrentBlock and the server root singleton, and send or read nothing while the current
 * sequence list is empty.
 */
namespace LASLife.Modules {
    using System;
    using System.Windows.Forms;
    using VelmeTro.GUI;
    using SoftwarePatterns;
    using System.Drawing;
    using BRABETIX;
    using HWServerConnection;
    using GUISubject;
    using LASLife.DesignerControls;

    /// <summary>
    /// Module that is displayed when job triggers for camera are visualized in the workspace tree. 
    /// </summary>
    public class ModuleWidefieldTriggers : LMSControlPanel {
        /// <summary>
        /// The panel which contains all controls for module.
        /// </summary>
        private WidefieldJobTriggerSettingsControl m_PanelControls;

        /// <summary>
        /// The observer for this GUI component.
        /// </summary>
        private IObserver m_Observer;

        /// <summary>
        /// Current sequence block in which the module resides. 
        /// </summary>
        private ServerStateNode_ATL_SequenceBlockInfo m_CurrentBlock; 

        /// <summary>
        /// Constructor of Module 
        /// </summary>
        /// <param name="_CurrentBlock">Server-side representation of a block in the current sequnece.</param>
        public ModuleWidefieldTriggers(ServerStateNode_ATL_SequenceBlockInfo _CurrentBlock) {
            // The observer's Name is later written as the help ID in Panel_HelpClicked.
            this.m_Observer = SubjectManager.CreateObserver("ModuleWidefieldTriggers");
            // OnUpdateObserver has an empty body, so notifications from the subject manager change
            // nothing in this module.
            this.m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            this.m_CurrentBlock = _CurrentBlock;

            this.Register();
            this.InitControl();
            // CreateControls must run before the later steps, because each of them dereferences
            // m_PanelControls. UpdateTriggerLists must run before UpdateTrigger, because
            // UpdateTrigger selects values by looking up their text in the items it adds. The
            // events are wired before the lists are filled, but every handler returns early while
            // its combo has no selection.
            this.CreateControls();
            this.InstallControlEvents();
            this.UpdateTriggerLists();
            this.UpdateTrigger();
        }

        private void OnUpdateObserver(object source, EventArgs e) {
        }

        /// <summary>
        /// Rebuilds the four combo lists from the arrays the camera reports, one item per array
        /// element, in array order.
        /// </summary>
        private void UpdateTriggerLists() {
            // Clearing the items also drops any current selection, so UpdateTrigger has to run
            // afterwards to show the block's values again.
            m_PanelControls.ComboBoxTrigOut.Items.Clear();
            m_PanelControls.ComboBoxTrigIn.Items.Clear();
            m_PanelControls.ComboBoxOutMode.Items.Clear();
            m_PanelControls.ComboBoxInMode.Items.Clear();
            // The arrays are expected to hold boxed ints that cast to the enums. A value with no
            // case in GetTriggerText is added as an empty string, which maps back to eNoTrigger.
            // Duplicate values give duplicate items, and IndexOf later matches only the first.
            Array names1 = (System.Array)ServerStateNode_Root.Instance.Camera.ChannelList.TriggerInArray.Get();
            Array names2 = (System.Array)ServerStateNode_Root.Instance.Camera.ChannelList.TriggerOutArray.Get();
            Array names3 = (System.Array)ServerStateNode_Root.Instance.Camera.ChannelList.TriggerInModeArray.Get();
            Array names4 = (System.Array)ServerStateNode_Root.Instance.Camera.ChannelList.TriggerOutModeArray.Get();

            // The pairs are names1 to the input line combo, names2 to the output line combo,
            // names3 to the input mode combo and names4 to the output mode combo. For example, a
            // TriggerInArray of eNoTrigger, eInTrigger1, eInTrigger3 gives the items "None", "IN
            // 1", "IN 3".
            foreach (int i in names1) {
                ETriggerQualifier _eTrigger = (ETriggerQualifier)i;
                // eNoTrigger is added as "None" directly. GetTriggerText would give the same string, so
                // the branch only keeps that text fixed.
                if (_eTrigger != ETriggerQualifier.eNoTrigger) {
                    String _strTrigger = GetTriggerText(_eTrigger);
                    m_PanelControls.ComboBoxTrigIn.Items.Add(_strTrigger);
                } else {
                    m_PanelControls.ComboBoxTrigIn.Items.Add("None");
                }
            }
            foreach (int i in names2) {
                ETriggerQualifier _eTrigger = (ETriggerQualifier)i;
                if (_eTrigger != ETriggerQualifier.eNoTrigger) {
                    String _strTrigger = GetTriggerText(_eTrigger);                    
                    m_PanelControls.ComboBoxTrigOut.Items.Add(_strTrigger);
                } else {
                    m_PanelControls.ComboBoxTrigOut.Items.Add("None");
                }
            }
            // The mode lists follow the same pattern. eWFTriggerModeNotSupported shows as "None",
            // and "None" maps back to it in GetTriggerModeQualifier, so picking "None" as a mode
            // disables the matching trigger line combo in the mode handlers.
            foreach (int i in names3) {
                EWFTriggerMode _eTrigger = (EWFTriggerMode)i;
                if (_eTrigger != EWFTriggerMode.eWFTriggerModeNotSupported) {
                    String _strTrigger = GetTriggerModeText(_eTrigger);
                    m_PanelControls.ComboBoxInMode.Items.Add(_strTrigger);
                } else {
                    m_PanelControls.ComboBoxInMode.Items.Add("None");
                }
            }
            foreach (int i in names4) {
                EWFTriggerMode _eTrigger = (EWFTriggerMode)i;
                if (_eTrigger != EWFTriggerMode.eWFTriggerModeNotSupported) {
                    String _strTrigger = GetTriggerModeText(_eTrigger);
                    m_PanelControls.ComboBoxOutMode.Items.Add(_strTrigger);
                } else {
                    m_PanelControls.ComboBoxOutMode.Items.Add("None");
                }
            }
        }

        /// <summary>
        /// Empty. The constructor still calls it first.
        /// </summary>
        private void Register() {
        }

        private void InitControl() {
            this.Name = "ModuleWidefieldTriggers";
            // The caption comes from the resource library under this key, not from the control
            // Name set above.
            this.Text = ResLibrary.ResObj.Instance.GetString("ID_MODUL_CAPTION_WIDEFIELD_TRIGGER"); 
            this.HelpIcon = true;
            this.HelpClicked += new EventHandler(this.Panel_HelpClicked);
        }

        private void Panel_HelpClicked(object sender, EventArgs e) {
            // The help ID is set before Update is called, so observers notified by Update read
            // this module's observer name.
            GUISubjectNode.Instance.HelpID.Set(this.m_Observer.Name);
            m_Observer.Update();
        }

        private void CreateControls() {
            m_PanelControls = new WidefieldJobTriggerSettingsControl();
            m_PanelControls.Name = "WidefieldJobTriggerSettingsControl";
            m_PanelControls.Location = new Point(5, 30);
            // The child panel sits 5 px from the left and 30 px from the top. The module is 10 px
            // wider and 40 px taller than the panel, which leaves 5 px on each side and 10 px
            // below. For example, a 300 by 200 panel gives a 310 by 240 module.
            this.Size = new System.Drawing.Size(m_PanelControls.Width + 10, m_PanelControls.Height + 40);
            this.Controls.Add(m_PanelControls);
        }

        private void InstallControlEvents() {
            m_PanelControls.ComboBoxInMode.SelectedIndexChanged += new EventHandler(ComboBoxInMode_SelectedIndexChanged);
            m_PanelControls.ComboBoxOutMode.SelectedIndexChanged += new EventHandler(ComboBoxOutMode_SelectedIndexChanged);
            m_PanelControls.ComboBoxTrigIn.SelectedIndexChanged += new EventHandler(ComboBoxTrigIn_SelectedIndexChanged);
            m_PanelControls.ComboBoxTrigOut.SelectedIndexChanged += new EventHandler(ComboBoxTrigOut_SelectedIndexChanged);
        }

        /// <summary>
        /// Sends the newly chosen input line together with the mode currently shown in the input
        /// mode combo, because the command carries both values. Nothing is sent until both combos
        /// have a selection.
        /// </summary>
        private void ComboBoxTrigIn_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_PanelControls.ComboBoxTrigIn.SelectedIndex >= 0 && m_PanelControls.ComboBoxInMode.SelectedIndex >= 0) {
                String strQualifier = (String)m_PanelControls.ComboBoxTrigIn.Items[m_PanelControls.ComboBoxTrigIn.SelectedIndex];
                ETriggerQualifier eQualifier = GetTriggerQualifier(strQualifier);
                int i = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
                
                // With an empty current sequence list, the change stays only in the combo and is
                // never sent.
                if (i > 0) {
                    ServerStateNode_ATL_SequenceBlockInfo _Block = m_CurrentBlock;
                    // The element is the block this module was created for. BlockIDOfSequence is
                    // read from the current sequence list at the moment of the change. Both Get
                    // results are unboxed as uint.
                    uint _uiBlockID = (uint)_Block.ElementID.Get();
                    
                    Command_ATL_Sequence_SetInTrigger cmd = new Command_ATL_Sequence_SetInTrigger();
                    cmd.BlockIDOfSequence = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                    cmd.ElementID = _uiBlockID;
                    cmd.Trigger = (int)eQualifier;
                    cmd.TriggerMode = (int)GetTriggerModeQualifier((String)m_PanelControls.ComboBoxInMode.Items[m_PanelControls.ComboBoxInMode.SelectedIndex]);
                    
                    // A failing command shows its full exception text, but the combo keeps the new
                    // selection. The shown value can then differ from the server's until
                    // UpdateTrigger runs again.
                    try { cmd.Do(); } catch (Exception ex) { RALVONOMessageBox.Show(ex.ToString()); }
                }
            }
        }

        /// <summary>
        /// Output counterpart of ComboBoxTrigIn_SelectedIndexChanged. It pairs the output line with
        /// the shown output mode and sends SetOutTrigger.
        /// </summary>
        private void ComboBoxTrigOut_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_PanelControls.ComboBoxOutMode.SelectedIndex >= 0 && m_PanelControls.ComboBoxTrigOut.SelectedIndex >= 0) {
                String strQualifier = (String)m_PanelControls.ComboBoxTrigOut.Items[m_PanelControls.ComboBoxTrigOut.SelectedIndex];
                ETriggerQualifier eQualifier = GetTriggerQualifier(strQualifier);
                
                int i = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
                if (i > 0) {
                    ServerStateNode_ATL_SequenceBlockInfo _Block = m_CurrentBlock;
                    uint _uiBlockID = (uint)_Block.ElementID.Get();
                    Command_ATL_Sequence_SetOutTrigger cmd = new Command_ATL_Sequence_SetOutTrigger();
                    cmd.BlockIDOfSequence = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                    cmd.ElementID = _uiBlockID;
                    cmd.Trigger = (int)eQualifier;
                    cmd.TriggerMode = (int)GetTriggerModeQualifier((String)m_PanelControls.ComboBoxOutMode.Items[m_PanelControls.ComboBoxOutMode.SelectedIndex]);
                    try { cmd.Do(); } catch (Exception ex) { RALVONOMessageBox.Show(ex.ToString()); }
                }
            }
        }

        /// <summary>
        /// A mode change sends the same SetInTrigger command as a line change, with the line taken
        /// from the input line combo. Either handler always sends the complete pair.
        /// </summary>
        private void ComboBoxInMode_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_PanelControls.ComboBoxTrigIn.SelectedIndex >= 0 && m_PanelControls.ComboBoxInMode.SelectedIndex >= 0) {
                String strQualifier = (String)m_PanelControls.ComboBoxTrigIn.Items[m_PanelControls.ComboBoxTrigIn.SelectedIndex];
                ETriggerQualifier eQualifier = GetTriggerQualifier(strQualifier);
                int i = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;

                if (i > 0) {
                    ServerStateNode_ATL_SequenceBlockInfo _Block = m_CurrentBlock;
                    uint _uiBlockID = (uint)_Block.ElementID.Get();
                    
                    Command_ATL_Sequence_SetInTrigger cmd = new Command_ATL_Sequence_SetInTrigger();
                    EWFTriggerMode _eQualifier = GetTriggerModeQualifier((String)m_PanelControls.ComboBoxInMode.Items[m_PanelControls.ComboBoxInMode.SelectedIndex]);
                    cmd.BlockIDOfSequence = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                    cmd.ElementID = _uiBlockID;
                    cmd.Trigger = (int)eQualifier;
                    cmd.TriggerMode = (int)_eQualifier;
                    try {
                        //If you are in mode device trigger you cannot really select a trigger qualifier because that depends on the device.
                        m_PanelControls.ComboBoxTrigIn.Enabled = (_eQualifier != EWFTriggerMode.eWFTriggerModeNotSupported);
                        cmd.Do();
                    } catch (Exception ex) { RALVONOMessageBox.Show(ex.ToString()); }
                }
            }
        }

        /// <summary>
        /// Output counterpart of ComboBoxInMode_SelectedIndexChanged. It sends SetOutTrigger and
        /// enables or disables the output line combo.
        /// </summary>
        private void ComboBoxOutMode_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_PanelControls.ComboBoxOutMode.SelectedIndex >= 0 && m_PanelControls.ComboBoxTrigOut.SelectedIndex >= 0) {
                String strQualifier = (String)m_PanelControls.ComboBoxTrigOut.Items[m_PanelControls.ComboBoxTrigOut.SelectedIndex];
                ETriggerQualifier eQualifier = GetTriggerQualifier(strQualifier);
                int i = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;

                if (i > 0) {
                    ServerStateNode_ATL_SequenceBlockInfo _Block = m_CurrentBlock;
                    uint _uiBlockID = (uint)_Block.ElementID.Get();
                    
                    EWFTriggerMode _eQualifier = GetTriggerModeQualifier((String)m_PanelControls.ComboBoxOutMode.Items[m_PanelControls.ComboBoxOutMode.SelectedIndex]);
                    Command_ATL_Sequence_SetOutTrigger cmd = new Command_ATL_Sequence_SetOutTrigger();
                    cmd.BlockIDOfSequence = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                    cmd.ElementID = _uiBlockID;
                    cmd.Trigger = (int)eQualifier;
                    cmd.TriggerMode = (int)_eQualifier;
                    try {
                        //If you are in mode device trigger you cannot really select a trigger qualifier because that depends on the device.
                        m_PanelControls.ComboBoxTrigOut.Enabled = (_eQualifier != EWFTriggerMode.eWFTriggerModeNotSupported);
                        cmd.Do();
                    } catch (Exception ex) { RALVONOMessageBox.Show(ex.ToString()); }
                }
            }
        }

        /// <summary>
        /// Reads the block's four trigger values and shows them in the combos without raising
        /// selection events, so loading the display does not send the same values back to the
        /// server.
        /// </summary>
        protected void UpdateTrigger() {
            int iIndex = 0;

            int i = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
            // With an empty current sequence list, the combos keep their previous selection and
            // enabled state.
            if (i > 0) {
                ServerStateNode_ATL_SequenceBlockInfo _Block = m_CurrentBlock;
                // Each Get result is unboxed as int before the enum cast. For example, a block
                // whose TriggerIn is eInTrigger3 gives "IN 3", which is then looked up among the
                // input line items.
                ETriggerQualifier _eTriggerIN = (ETriggerQualifier)(int)_Block.TriggerIn.Get();
                ETriggerQualifier _eTriggerOUT = (ETriggerQualifier)(int)_Block.TriggerOut.Get();
                EWFTriggerMode _eTriggerInMode = (EWFTriggerMode)(int)_Block.TriggerInMode.Get();
                EWFTriggerMode _eTriggerOutMode = (EWFTriggerMode)(int)_Block.TriggerOutMode.Get(); 

                // All four combos are enabled first, so a line combo disabled by an earlier mode
                // is enabled again. The two line combos are then disabled again below if their
                // mode is eWFTriggerModeNotSupported.
                bool bEnabled = true;
                m_PanelControls.ComboBoxTrigOut.Enabled = bEnabled;
                m_PanelControls.ComboBoxTrigIn.Enabled = bEnabled;
                m_PanelControls.ComboBoxOutMode.Enabled = bEnabled;
                m_PanelControls.ComboBoxInMode.Enabled = bEnabled;

                // find the selected trigger in list
                String strTriggerIN = GetTriggerText(_eTriggerIN);
                String strTriggerOUT = GetTriggerText(_eTriggerOUT);
                String strModeIN = GetTriggerModeText(_eTriggerInMode);
                String strModeOUT = GetTriggerModeText(_eTriggerOutMode);
                
                // IndexOf returns -1 when the text is not in the list. This happens for a value
                // the camera array did not report, or for an empty string from an unmapped enum,
                // and that -1 is passed on as the index. With the items "None", "IN 1", "IN 3" and
                // the text "IN 3", the index is 2.
                iIndex = m_PanelControls.ComboBoxTrigIn.Items.IndexOf(strTriggerIN);
                m_PanelControls.ComboBoxTrigIn.SelectedIndexWithoutEvent = iIndex;
                iIndex = m_PanelControls.ComboBoxTrigOut.Items.IndexOf(strTriggerOUT);
                m_PanelControls.ComboBoxTrigOut.SelectedIndexWithoutEvent = iIndex;
                // Setting the indexes without events means no handler runs for these selections,
                // whatever order the four combos are set in.
                iIndex = m_PanelControls.ComboBoxOutMode.Items.IndexOf(strModeOUT);
                m_PanelControls.ComboBoxOutMode.SelectedIndexWithoutEvent = iIndex;
                iIndex = m_PanelControls.ComboBoxInMode.Items.IndexOf(strModeIN);
                m_PanelControls.ComboBoxInMode.SelectedIndexWithoutEvent = iIndex;

                //If you are in mode device trigger you cannot really select a trigger qualifier because that depends on the device.
                m_PanelControls.ComboBoxTrigIn.Enabled = (_eTriggerInMode != EWFTriggerMode.eWFTriggerModeNotSupported);
                m_PanelControls.ComboBoxTrigOut.Enabled = (_eTriggerOutMode != EWFTriggerMode.eWFTriggerModeNotSupported);
            }
        }

        /// <summary>
        /// Enum-to-text table for trigger lines, the inverse of GetTriggerQualifier. The camera
        /// inputs eInTrigger5 and eInTrigger6 are shown as "IN 5" and "IN 6". Values with no case give an
        /// empty string.
        /// </summary>
        private String GetTriggerText(ETriggerQualifier eTrigger) { 
            String str = "";
            switch (eTrigger) {
                case ETriggerQualifier.eNoTrigger: str = "None"; break;
                case ETriggerQualifier.eInTrigger1: str = "IN 1"; break;
                case ETriggerQualifier.eInTrigger2: str = "IN 2"; break;
                case ETriggerQualifier.eInTrigger3: str = "IN 3"; break;
                case ETriggerQualifier.eInTrigger4: str = "IN 4"; break;
                case ETriggerQualifier.eInTrigger5: str = "IN 5"; break;
                case ETriggerQualifier.eInTrigger6: str = "IN 6"; break;
                case ETriggerQualifier.eOutTrigger1: str = "OUT 1"; break;
                case ETriggerQualifier.eOutTrigger2: str = "OUT 2"; break;
                case ETriggerQualifier.eOutTrigger3: str = "OUT 3"; break;
                case ETriggerQualifier.eOutTrigger4: str = "OUT 4"; break;
                case ETriggerQualifier.eOutTrigger5: str = "OUT 5"; break;
                case ETriggerQualifier.eOutTrigger6: str = "OUT 6"; break;
                case ETriggerQualifier.eOutTrigger7: str = "OUT 7"; break;
                case ETriggerQualifier.eOutTrigger8: str = "OUT 8"; break;
                default: str = ""; break; 
            }
            return str;
        }

        /// <summary>
        /// Text-to-enum inverse of GetTriggerText. Any text with no case, including an empty
        /// string, gives eNoTrigger. An unmapped line is therefore sent as None rather than rejected.
        /// </summary>
        private ETriggerQualifier GetTriggerQualifier(String strTriggerName) {
            ETriggerQualifier eTrigger = ETriggerQualifier.eNoTrigger;
            switch (strTriggerName) {
                case "None": eTrigger = ETriggerQualifier.eNoTrigger; break;
                case "IN 1": eTrigger = ETriggerQualifier.eInTrigger1; break;
                case "IN 2": eTrigger = ETriggerQualifier.eInTrigger2; break;
                case "IN 3": eTrigger = ETriggerQualifier.eInTrigger3; break;
                case "IN 4": eTrigger = ETriggerQualifier.eInTrigger4; break;
                case "IN 5": eTrigger = ETriggerQualifier.eInTrigger5; break;
                case "IN 6": eTrigger = ETriggerQualifier.eInTrigger6; break;
                case "OUT 1": eTrigger = ETriggerQualifier.eOutTrigger1; break;
                case "OUT 2": eTrigger = ETriggerQualifier.eOutTrigger2; break;
                case "OUT 3": eTrigger = ETriggerQualifier.eOutTrigger3; break;
                case "OUT 4": eTrigger = ETriggerQualifier.eOutTrigger4; break;
                case "OUT 5": eTrigger = ETriggerQualifier.eOutTrigger5; break;
                case "OUT 6": eTrigger = ETriggerQualifier.eOutTrigger6; break;
                case "OUT 7": eTrigger = ETriggerQualifier.eOutTrigger7; break;
                case "OUT 8": eTrigger = ETriggerQualifier.eOutTrigger8; break;
                default: eTrigger = ETriggerQualifier.eNoTrigger; break;
            }
            return eTrigger;
        }

        /// <summary>
        /// Enum-to-text table for trigger modes, the inverse of GetTriggerModeQualifier. Values
        /// with no case give an empty string, which IndexOf in UpdateTrigger does not find among
        /// the mode items.
        /// </summary>
        private String GetTriggerModeText(EWFTriggerMode eTrigger) { 
            String str = "";
            switch (eTrigger) {
                case EWFTriggerMode.eWFTriggerModeNotSupported: str = "None"; break;
                case EWFTriggerMode.eWFTriggerModeFirst: str = "First"; break;
                case EWFTriggerMode.eWFTriggerModeEach: str = "Each"; break;
                case EWFTriggerMode.eWFTriggerModeFirstOnStart: str = "First Start"; break;
                case EWFTriggerMode.eWFTriggerModeEachOnStart: str = "Each Start"; break;
                case EWFTriggerMode.eWFTriggerModeEachOnEnd: str = "Each End"; break;
                case EWFTriggerMode.eWFTriggerModeLastOnEnd: str = "Last End"; break;
                default: str = "";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Any text with no case gives eWFTriggerModeNotSupported, which also disables the matching trigger combo in the
        /// mode handlers.
        /// </summary>
        private EWFTriggerMode GetTriggerModeQualifier(String strTriggerName) {
            // This starting value is also the default case, so unknown text becomes
            // eWFTriggerModeNotSupported.
            EWFTriggerMode eTrigger = EWFTriggerMode.eWFTriggerModeNotSupported;
            switch (strTriggerName) {
                case "None": eTrigger = EWFTriggerMode.eWFTriggerModeNotSupported; break;
                case "First": eTrigger = EWFTriggerMode.eWFTriggerModeFirst; break;
                case "Each": eTrigger = EWFTriggerMode.eWFTriggerModeEach; break;
                case "First Start": eTrigger = EWFTriggerMode.eWFTriggerModeFirstOnStart; break;
                case "Each Start": eTrigger = EWFTriggerMode.eWFTriggerModeEachOnStart; break;
                case "Last End": eTrigger = EWFTriggerMode.eWFTriggerModeLastOnEnd; break;
                case "Each End": eTrigger = EWFTriggerMode.eWFTriggerModeEachOnEnd; break;
                default: eTrigger = EWFTriggerMode.eWFTriggerModeNotSupported; break;
            }
            return eTrigger;
        }

        /// <summary>
        /// The observer is disposed and then set to null, so a repeated Dispose call skips it
        /// before the base class disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (this.m_Observer != null) {
                this.m_Observer.Dispose();
                this.m_Observer = null;
            }
            base.Dispose(disposing);
        }
    }
}
