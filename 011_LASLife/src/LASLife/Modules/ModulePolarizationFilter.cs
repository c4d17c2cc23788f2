/*
 * Shows two filter wheels as selectable lists, plus a track bar and text box for a continuous
 * spectrum position on the first wheel, and keeps them in step with the server's hardware
 * parameter tree. The server is the source of truth: user actions Set a parameter node and then
 * call m_Observer.Update(), and server changes come back through OnUpdateObserver, which re-reads
 * the nodes and refreshes the matching controls. The list on the left belongs to PolFW, the list
 * on the right to NotchFilterWheel2, and UpdateEnableFlagListBox decides which of them may be
 * edited from the auto-selection flag and the spectrum turn mode. The constructor wires everything
 * once, and later refreshes reuse the same Init and Update helpers.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ResLibrary;
using SoftwarePatterns;
using HWServerConnection;

using VelmeTro.GUI;

namespace LASLife.Modules
{
    public class ModulePolarizationFilter : ModulePolFilterDesigner
    {
        /// <summary>
        /// Watches the nine hardware parameter entries registered in the constructor.
        /// OnUpdateObserver asks it which of them changed. It is disposed with the form.
        /// </summary>
        private   IObserver         m_Observer;

        /// <summary>
        /// Subscribes to the observer before the controls are filled, so changes arriving while the
        /// form is open reach OnUpdateObserver. CreateFilterModule attaches the control handlers
        /// before InitFilterWheelList and InitPolarizationTrackBar set any selection or value.
        /// </summary>
        public ModulePolarizationFilter()
        {
            this.lmsControlPanel1.LinkHelp("DLG_acquire_analyzer_filter_wheel.html");
            m_Observer = SubjectManager.CreateObserver("ModulePolarizationFilter");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CurrentSlotPosition);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CanDo);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPos);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPosMax);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPosMin);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.IsSpectrumTurnMode);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.CurrentSlotPosition);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.CanDo);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.IsNotchFilterAutoSelectionEnabled);

            CreateFilterModule();
            InitFilterWheelList();
            InitPolarizationTrackBar();
            InitCheckBoxAutoSelect();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The observer is released only on an explicit dispose, not on the finalizer path. The
            // base class is called last so the designer-created controls are torn down after it.
            if (disposing)
            {
                if (m_Observer != null)
                {
                    m_Observer.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Auto-selection locks both lists. Spectrum turn mode locks only the left list, because
        /// the left wheel is then driven by the track bar. Example: auto off and turn mode on gives
        /// left disabled and right enabled; auto on disables both whatever the turn mode is.
        /// </summary>
        protected void UpdateEnableFlagListBox()
        {
            bool bIsLeftSideEnabled= true;
            bool bIsRightSideEnabled = true;

            if((bool)ServerStateNode_Root.Instance.Confocal.HWParameter.IsNotchFilterAutoSelectionEnabled.Get())
            {
                bIsLeftSideEnabled = false;
                bIsRightSideEnabled = false;
            }
            if((bool)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.IsSpectrumTurnMode.Get())
            {
                bIsLeftSideEnabled = false;
            }
            this.m_ListBoxPolWheelLeft.Enabled = bIsLeftSideEnabled;
            this.m_ListBoxPolWheelRight.Enabled = bIsRightSideEnabled;           
       }

        /// <summary>
        /// Each registered entry is tested on its own, so one notification can run several
        /// refreshes. A PolFW.CanDo change rebuilds both lists and the track bar. A change of
        /// either slot position only re-selects the existing items.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CanDo))
            {
                // InitFilterWheelList clears and refills both lists, so a change on either wheel's
                // CanDo rebuilds the other list too.
                InitFilterWheelList();
                InitPolarizationTrackBar();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CurrentSlotPosition))
            {
                UpdateListBoxSelection();
            }
            // A change of the range limits needs the full track bar setup, which resets Maximum,
            // Minimum, tick spacing and value. A change of the position alone is handled more
            // cheaply by UpdateFilterPos.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPosMax) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPosMin))
            {
                InitPolarizationTrackBar();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPos))
            {
                UpdateFilterPos();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.IsSpectrumTurnMode))
            {
                UpdateRadioButtonPol();
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.CanDo))
            {
                InitFilterWheelList();
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.CurrentSlotPosition))
            {
                UpdateListBoxSelection();
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.IsNotchFilterAutoSelectionEnabled))
            {
                // Setting Checked from code does not raise the checkbox's Click event, so this
                // mirrors the server flag without writing it back.
                m_CheckBoxAutoSelect.Checked = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.IsNotchFilterAutoSelectionEnabled.Get();
                UpdateEnableFlagListBox();
            }
        }

        /// <summary>
        /// The default Checked values are set before the CheckedChanged handlers are attached, so
        /// these defaults do not write a turn mode to the server. UpdateRadioButtonPol then
        /// corrects them from the real server state after the handlers exist.
        /// </summary>
        protected void CreateFilterModule()
        {
            m_RadioButtonPolSlots.Checked = true;
            m_RadioButtonPolSlots.CheckedChanged += new System.EventHandler(this.m_RadioButtonPolSlots_CheckedChanged);

            m_RadioButtonPolSpectrum.Checked = false;
            m_RadioButtonPolSpectrum.CheckedChanged += new System.EventHandler(this.m_RadioButtonPolSpectrum_CheckedChanged);

            m_TrackBarPolWheelSpec.ValueChanged += new EventHandler(this.m_TrackBarPolWheelSpec_ValueChanged);

            m_TextBoxPolWheelSpec.TextSubmitted += new EventHandler(m_TextBoxPolWheelSpec_TextSubmitted);

            m_ListBoxPolWheelLeft.SelectedIndexChanged += new EventHandler(m_ListBoxPolWheelLeft_SelectedIndexChanged);
            m_ListBoxPolWheelRight.SelectedIndexChanged += new EventHandler(m_ListBoxPolWheelRight_SelectedIndexChanged);
            // Click is used rather than CheckedChanged, so only a user click sends the flag to the
            // server.
            m_CheckBoxAutoSelect.Click += new EventHandler(m_CheckBoxAutoSelect_Click);

            UpdateRadioButtonPol();
            UpdateEnableFlagListBox();
        }

        /// <summary>
        /// The new checkbox state is written first. The list enable flags are then recomputed from
        /// the server value, not from the checkbox.
        /// </summary>
        private void m_CheckBoxAutoSelect_Click(object sender, EventArgs e)
        {
            ServerStateNode_Root.Instance.Confocal.HWParameter.IsNotchFilterAutoSelectionEnabled.Set(this.m_CheckBoxAutoSelect.Checked);
            m_Observer.Update();
            UpdateEnableFlagListBox();
        }
 
        /// <summary>
        /// The slot is sent only when the chosen item differs from the current server slot and lies
        /// within SlotIndexMin..SlotIndexMax. Re-selecting the current slot from code, as
        /// InitFilterWheelList and UpdateListBoxSelection do, therefore sends nothing. Example: max
        /// 5 and an item ID of 7 is ignored.
        /// </summary>
        private void m_ListBoxPolWheelRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nIndexSelected = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.CurrentSlotPosition.Get();
            int nMax = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.SlotIndexMax.Get();
            int nMin = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.SlotIndexMin.Get();
            // SelectedItem is null when the list has no selection, for example after Items.Clear,
            // and there is then nothing to send.
            ComboItem selectedItem = (ComboItem)this.m_ListBoxPolWheelRight.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }
            // Item IDs are the enumeration indices assigned in InitFilterWheelList, so they are
            // compared directly with the slot range.
            if (nIndexSelected != (int)selectedItem.ID &&
                nMax >= (int)selectedItem.ID &&
                nMin <= (int)selectedItem.ID)
            {
                ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.CurrentSlotPosition.Set((int)selectedItem.ID);                
                m_Observer.Update();
                UpdateListBoxSelection();
            }
        }


        /// <summary>
        /// Same rules as the right-hand handler, applied to the PolFW wheel and its own slot
        /// limits.
        /// </summary>
        private void m_ListBoxPolWheelLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nIndexSelected = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CurrentSlotPosition.Get();
            int nMax = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.SlotIndexMax.Get(); 
            int nMin = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.SlotIndexMin.Get();
            ComboItem selectedItem = (ComboItem)this.m_ListBoxPolWheelLeft.SelectedItem;
            if (selectedItem == null)
            {
                return;
            }
            if (nIndexSelected != (int)selectedItem.ID &&
                nMax >= (int)selectedItem.ID &&
                nMin <= (int)selectedItem.ID)
            {
                ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CurrentSlotPosition.Set((int)selectedItem.ID);
                m_Observer.Update();
                UpdateListBoxSelection();
            }
        }

        /// <summary>
        /// Both lists are rebuilt from the server's filter collections. Each item's ID is its
        /// zero-based position in enumeration order, and the current slot position is then used
        /// directly as SelectedIndex. A list whose wheel cannot act stays empty. Any exception is
        /// traced and reported with a message box. The left list may then be filled already while
        /// the right one is not.
        /// </summary>
        protected void InitFilterWheelList()
        {
            try
            {
                this.m_ListBoxPolWheelLeft.Items.Clear();
                {
                    bool bDoing = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CanDo.Value;
                    if (bDoing != false)
                    {
                        int nIndexSelected = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CurrentSlotPosition.Value;
                        int i = 0;                        
                        foreach (ServerStateNode_Filter filter in ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW)
                        {
                            // IDs 0, 1, 2, … follow enumeration order. Both the slot handlers and
                            // UpdateListBoxSelection rely on ID matching the slot position.
                            ComboItem actItem = new ComboItem((string)filter.FilterName.Get(), i++);
                            this.m_ListBoxPolWheelLeft.Items.Add(actItem);
                        }
                        this.m_ListBoxPolWheelLeft.SelectedIndex = nIndexSelected;
                    }
                    // For the left wheel only the frame label is enabled or disabled. The left
                    // list itself is handled by UpdateEnableFlagListBox.
                    this.m_FrameLabelPolWheel.Enabled = bDoing;
                }

                this.m_ListBoxPolWheelRight.Items.Clear();
                // this is the notch2 wheel, which is visible iff hardware says so
                //   see UpdateEnableFlagListBox() for disable
                {
                    bool bDoing = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.CanDo.Value;
                    if (bDoing != false)
                    {
                        int nIndexSelected = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.CurrentSlotPosition.Value;
                        int i = 0;
                        foreach (ServerStateNode_Filter filter in ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2)
                        {
                            ComboItem actItem = new ComboItem((string)filter.FilterName.Get(), i++);
                            this.m_ListBoxPolWheelRight.Items.Add(actItem);
                        }
                        this.m_ListBoxPolWheelRight.SelectedIndex = nIndexSelected;
                    }
                    // The right list is hidden rather than disabled when NotchFilterWheel2 cannot
                    // act. InitCheckBoxAutoSelect applies the same condition to the checkbox.
                    this.m_ListBoxPolWheelRight.Visible = bDoing;
                    m_ListBoxPolWheelRight.UpdateAutoSize();     // to resize listbox
                    m_ListBoxPolWheelLeft.UpdateAutoSize();     // to resize listbox 
                }
            }
            catch (Exception e)
            {
                DebugSystem.Trace(e.ToString());
                System.Console.WriteLine("Exception :" + e.Message);
                RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleBeamPath_MessageBox2"));
            }
        }

        /// <summary>
        /// Configures the track bar from the server's spectrum position and range, only when PolFW
        /// can act. The unit label is set in every case. When the wheel cannot act, the previous
        /// range and value stay on the control. UpdateRadioButtonPol runs at the end in every case,
        /// unless an exception is reported first.
        /// </summary>
        protected void InitPolarizationTrackBar()
        {
            try
            {
                {
                    bool bEnabled = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CanDo.Get();
                    double dPosition = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPos.Get();
                    double dMax = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPosMax.Get();
                    double dMin = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPosMin.Get();

                    this.m_LabelPolWheelSpecUnit.Text = (string)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPosUnit.Get();

                    if (bEnabled != false)
                    {
                        // Convert.ToInt32 rounds halves to even. Example: 2.5 becomes 2 and 3.5
                        // becomes 4, so a fractional range or position is snapped before it
                        // reaches the integer track bar.
                        int nMax = Convert.ToInt32(dMax);
                        int nMin = Convert.ToInt32(dMin);
                        int nIndexSelected = Convert.ToInt32(dPosition);

                        this.m_TrackBarPolWheelSpec.Maximum = nMax;
                        this.m_TrackBarPolWheelSpec.Minimum = nMin;

                        int nTmp;
                        // Tick spacing is one tenth of the span, with a remainder of 5 or more
                        // rounded up. Example: 0..180 gives 18 remainder 0, so spacing 18; 0..95
                        // gives 9 remainder 5, so spacing 10. The else branch gives the same
                        // result when the limits arrive reversed.
                        if (nMax >= nMin)
                        {
                            nTmp = (nMax - nMin) / 10;
                            long lTmp = (nMax - nMin) % 10;
                            if (lTmp >= 5)
                            {
                                nTmp += 1;
                            }
                        }
                        else
                        {
                            nTmp = (nMin - nMax) / 10;
                            long lTmp = (nMin - nMax) % 10;
                            if (lTmp >= 5)
                            {
                                nTmp += 1;
                            }
                        }
                        this.m_TrackBarPolWheelSpec.TickFrequency = nTmp;

                        // The track bar shows the integer-rounded position, while the text box
                        // keeps one decimal. Example: 47.36 gives track bar 47 and text 47.4.
                        this.m_TrackBarPolWheelSpec.ValueWithoutEvent = nIndexSelected;
                        // Round the number to one digit after decimal point
                        double dDisp = Math.Round(dPosition, 1);
                        this.m_TextBoxPolWheelSpec.Text = dDisp.ToString();
                    }
                }
                UpdateRadioButtonPol();
            }
            catch (Exception e)
            {
                DebugSystem.Trace(e.ToString());

                System.Console.WriteLine("Exception :" + e.Message);
                RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleBeamPath_MessageBox4"));
            }
        }
        /// <summary>
        /// The checkbox is only shown when the second notch wheel can act. Its checked state is
        /// shown from the server even while it is hidden.
        /// </summary>
        protected void InitCheckBoxAutoSelect()
        {
            this.m_CheckBoxAutoSelect.Visible = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.CanDo.Get();
            this.m_CheckBoxAutoSelect.Checked = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.IsNotchFilterAutoSelectionEnabled.Get();
        }
       
        /// Updates the listbox according to the filter wheel position
        protected void UpdateListBoxSelection()
        {
            try
            {
                if (ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CanDo.Value != false)
                {
                    int nIndexSelected = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CurrentSlotPosition.Value;
                    for (int i = 0; i < this.m_ListBoxPolWheelLeft.Items.Count; i++)
                    {
                        var item = (ComboItem)this.m_ListBoxPolWheelLeft.Items[i];
                        if ((int)item.ID == nIndexSelected)
                        {
                            this.m_ListBoxPolWheelLeft.SelectedIndex = i;
                            break;
                        }
                    }
                }

                if (ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.CanDo.Value != false)
                {
                    int nIndexSelected = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.CurrentSlotPosition.Value;
                    for (int i = 0; i < this.m_ListBoxPolWheelRight.Items.Count; i++)
                    {
                        var item = (ComboItem)this.m_ListBoxPolWheelRight.Items[i];
                        if ((int)item.ID == nIndexSelected)
                        {
                            this.m_ListBoxPolWheelRight.SelectedIndex = i;
                            break;
                        }
                    }
                }
                m_ListBoxPolWheelRight.UpdateAutoSize();     // to resize listbox
                m_ListBoxPolWheelLeft.UpdateAutoSize();     // to resize listbox 
            }
            catch (Exception e)
            {
                DebugSystem.Trace(e.ToString());
            }
        }

        /// <summary>
        /// Refreshes both position displays from the server. It is called after a server change and
        /// after a track bar move, so the text box shows the value the server holds, not the raw
        /// track bar number.
        /// </summary>
        protected void UpdateFilterPos()
        {
            try
            {
                double dPosition = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPos.Get();
                this.m_TrackBarPolWheelSpec.ValueWithoutEvent = Convert.ToInt32(dPosition);
                // Round the number to one digit after decimal point
                double dDisp = Math.Round(dPosition, 1);
                this.m_TextBoxPolWheelSpec.Text = dDisp.ToString();
            }
            catch(Exception e)
            {
                DebugSystem.Trace(e.ToString());
            } 
        }

        /// <summary>
        /// Mirrors the server's turn mode onto the spectrum controls and radio buttons. A radio
        /// button is flipped only when it disagrees with the server. The resulting CheckedChanged
        /// reaches SetTurnMode, which writes back the same value that was just read.
        /// </summary>
        protected void UpdateRadioButtonPol()
        {
            bool bTurnMode = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.IsSpectrumTurnMode.Get();
            if (bTurnMode != false)
            {
                this.m_LabelPolarizer.Enabled = true;
                this.m_TrackBarPolWheelSpec.Enabled = true;
                this.m_TextBoxPolWheelSpec.Enabled = true;
                this.m_LabelPolWheelSpecUnit.Enabled = true;

                if (m_RadioButtonPolSpectrum.Checked != true)
                {
                    m_RadioButtonPolSpectrum.Checked = true;
                    m_RadioButtonPolSlots.Checked = false;
                }
            }
            else
            {
                this.m_LabelPolarizer.Enabled = false;
                this.m_TrackBarPolWheelSpec.Enabled = false;
                this.m_TextBoxPolWheelSpec.Enabled = false;
                this.m_LabelPolWheelSpecUnit.Enabled = false;

                if (m_RadioButtonPolSlots.Checked != true)
                {
                    m_RadioButtonPolSpectrum.Checked = false;
                    m_RadioButtonPolSlots.Checked = true;
                }
            }
            UpdateEnableFlagListBox();
        }

        /// <summary>
        /// Parses the typed value in the current culture and clamps it to the server range. Example
        /// with 0..180: 200 becomes 180, and -5 becomes 0. Math.Max is applied last, so reversed
        /// limits yield the minimum. Text that is not a number throws, is traced, and nothing is
        /// sent.
        /// </summary>
        private void m_TextBoxPolWheelSpec_TextSubmitted(object sender, EventArgs e )
        {
            try
            {
                double dTmp = Convert.ToDouble(this.m_TextBoxPolWheelSpec.Text);

                double dMin = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPosMin.Get();
                double dMax = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPosMax.Get();

                dTmp = Math.Min(dMax, dTmp);
                dTmp = Math.Max(dMin, dTmp);
                ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPos.Set(dTmp);
                m_Observer.Update();
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
            }
        } 
        
               
        /// <summary>
        /// Track bar values are integers, so only whole positions are sent from here. Fractional
        /// positions come only from the text box.
        /// </summary>
        private void m_TrackBarPolWheelSpec_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                double dValue = this.m_TrackBarPolWheelSpec.Value;                
                ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.FilterSpectrumPos.Set(dValue);
                m_Observer.Update();
                UpdateFilterPos();
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
            }
        }

        /// <summary>
        /// Both radio handlers act only for the button that became checked. The CheckedChanged
        /// raised by the button being unchecked does nothing, so one switch writes the mode once.
        /// </summary>
        private void m_RadioButtonPolSlots_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_RadioButtonPolSlots.Checked == true)
            {
                SetTurnMode(false);
            }
        }

        private void m_RadioButtonPolSpectrum_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_RadioButtonPolSpectrum.Checked == true)
            {
                SetTurnMode(true);
            }
        }

        /// <summary>
        /// Sets the control enable state locally before writing the mode, so the controls respond
        /// without waiting for the observer round trip. UpdateEnableFlagListBox then reads the mode
        /// back from the server to lock or free the left list.
        /// </summary>
        protected void SetTurnMode(bool bIsSpectrumTurnMode)
        {           
            if (bIsSpectrumTurnMode != false)
            {
                this.m_LabelPolarizer.Enabled = true;
                this.m_TrackBarPolWheelSpec.Enabled = true;
                this.m_TextBoxPolWheelSpec.Enabled = true;
                this.m_LabelPolWheelSpecUnit.Enabled = true;                
                ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.IsSpectrumTurnMode.Set(true);
                m_Observer.Update();
            }
            else
            {
                this.m_LabelPolarizer.Enabled = false;
                this.m_TrackBarPolWheelSpec.Enabled = false;
                this.m_TextBoxPolWheelSpec.Enabled = false;
                this.m_LabelPolWheelSpecUnit.Enabled = false;
                ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.IsSpectrumTurnMode.Set(false);
                m_Observer.Update();
            }
            UpdateEnableFlagListBox();
        }
    }
}
