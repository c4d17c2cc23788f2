/*
 * Shows one camera advanced feature as an enable checkbox, a track bar and a numeric text box, and
 * keeps them in step with a shared server state tree. SetFeature must run first: it stores the
 * feature and scope, picks the scope icon and tooltip, and registers the observer. InitRange then
 * sets the slider bounds. For multi scope the observer watches the feature's IsEnabled and
 * DoubleValue nodes; for single scope it watches the active channel index. Either change runs
 * through OnUpdateObserver to UpdateData, which finds the matching feature data node and copies
 * its values into the controls. User edits go the other way: the checkbox, the slider and
 * submitted text write into that same node and then call the observer's Update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LASAF.Controls.AdvancedCameraFeatureControls
{
    public partial class SingleAdvancedCameraFeatureControl2 : UserControl, ISingleAdvancedCameraFeatureInterface
    {
        /// <summary>
        /// Key code that the KeyPress filter lets through along with digits, so the user can still
        /// delete characters.
        /// </summary>
        protected const int BACKSPACE = 8;

        /// <summary>
        /// Holds the cast -1 until SetFeature assigns a feature, so lookups by feature id have
        /// nothing to match before then.
        /// </summary>
        protected BRABETIX.ECameraAdvancedFeature m_eFeature = (BRABETIX.ECameraAdvancedFeature)(-1);
        protected BRABETIX.ECameraAdvancedFeatureScope m_eScope = (BRABETIX.ECameraAdvancedFeatureScope)(-1);
        protected bool m_bEnableDividerDrawing = false;
        protected bool m_bLiveChangeEnabled;
        protected ToolTip m_ToolTip;
        /// <summary>
        /// Last integer value shown or sent; SubmitValues compares against it to avoid writing an
        /// unchanged number back to the node.
        /// </summary>
        protected int m_nValue;
        /// <summary>
        /// Feature data node found by UpdateData; null until then, and every write path checks for
        /// null before touching it.
        /// </summary>
        protected HWServerConnection.ServerStateNode_CameraAdvancedFeatureData m_CAFData;
        protected SoftwarePatterns.IObserver m_Observer;
        /// <summary>
        /// In multi scope this becomes true only once both nodes are registered, which needs
        /// m_CAFData, so UpdateData retries registration after it first finds the node.
        /// </summary>
        protected bool m_bRegistered = false;
        private LASLife.Modules.ScanDependentEnabler m_ScanDependentEnabler;

        public SingleAdvancedCameraFeatureControl2()
        {
            // The handler attached here is removed and attached again by RegisterObserver, so it
            // stays subscribed once.
            m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("SingleAdvancedCameraFeatureControl2");
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
        }

        /// <summary>
        /// Turns on the gray line that OnPaint draws along the bottom edge; it takes effect on the
        /// next repaint.
        /// </summary>
        public void EnabledDividerDrawing(bool bEnable)
        {
            m_bEnableDividerDrawing = bEnable;
        }

        /// <summary>
        /// Must be called before UpdateData or InitRange have any useful effect, because scope and
        /// feature decide every later lookup.
        /// </summary>
        public void SetFeature(BRABETIX.ECameraAdvancedFeature eFeature, string sCaption, string sButtonText,
                                string sDescriptionText, bool bLiveChangeEnabled, BRABETIX.ECameraAdvancedFeatureScope eScope)
        {
            m_eFeature = eFeature;
            m_eScope = eScope;
            m_bLiveChangeEnabled = bLiveChangeEnabled;
            
            lmsCheckBox1.Text = sCaption;
            m_ScanDependentEnabler = new LASLife.Modules.ScanDependentEnabler(this);
            m_ScanDependentEnabler.Continuous = !bLiveChangeEnabled;

            // Multi and single scope each get their own icon; any other scope hides the picture
            // box.
            switch(m_eScope)
            {
                case BRABETIX.ECameraAdvancedFeatureScope.ACFSCOPE_MULTI:
                    {
                        pictureBox1.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ACFSCOPE_MULTI");
                        break;
                    }
                case BRABETIX.ECameraAdvancedFeatureScope.ACFSCOPE_SINGLE:
                    {
                        pictureBox1.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ACFSCOPE_SINGLE");
                        break;
                    }
                default:
                    {
                        pictureBox1.Visible = false;
                        break;
                    }
            }

            // With an empty description no tooltip is created and m_ToolTip stays null.
            if (sDescriptionText != "")
            {
                m_ToolTip = new ToolTip();
                m_ToolTip.AutoPopDelay = 5000;
                m_ToolTip.InitialDelay = 300;
                m_ToolTip.ReshowDelay = 500;
                m_ToolTip.ShowAlways = true;
                m_ToolTip.SetToolTip(this.pictureBox1, sDescriptionText);
                m_ToolTip.SetToolTip(this.lmsCheckBox1, sDescriptionText);
            }
            // In multi scope m_CAFData is still null here unless UpdateData ran earlier, so this
            // call only reattaches the handler, and the node registration waits for UpdateData. In
            // single scope it registers the active channel index at once.
            RegisterObserver();
        }

        /// <summary>
        /// Bounds are truncated to int. If min equals max, the designer range of 0 to 10 stays in
        /// place. Example: min 0 and max 255 give a range of 255 and a step of 25, which is used
        /// for both TickFrequency and LargeChange. A range of 8 gives TickFrequency 1 and leaves
        /// LargeChange unchanged.
        /// </summary>
        public void InitRange(HWServerConnection.ServerStateNode_CameraAdvancedFeatureProperties AdvancedFeatureProperties)
        {
            double dMin = 0.0;
            double dMax = 1.0;
            dMin = AdvancedFeatureProperties.RangeMin.Value;
            dMax = AdvancedFeatureProperties.RangeMax.Value;

            if (dMin != dMax)
            {
                lmsTrackBar1.Minimum = (int)dMin;
                lmsTrackBar1.Maximum = (int)dMax;
                int nRange = lmsTrackBar1.Maximum - lmsTrackBar1.Minimum;
                int nStep = nRange / 10;
                if (nRange > 10)
                {
                    lmsTrackBar1.TickFrequency = nStep;
                    lmsTrackBar1.LargeChange = nStep;
                }
                else
                    lmsTrackBar1.TickFrequency = 1;
            }
        }

        /// <summary>
        /// Finds this feature's data node for the current scope and pushes its values into the
        /// controls. Nothing happens if no node carries a matching FeatureID.
        /// </summary>
        public void UpdateData()
        {
            if (m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ACFSCOPE_MULTI)
            {
                foreach (HWServerConnection.ServerStateNode_CameraAdvancedFeatureData data in
                    HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
                {
                    BRABETIX.ECameraAdvancedFeature eId = (BRABETIX.ECameraAdvancedFeature)data.FeatureID.Value;

                    if (eId == m_eFeature)
                    {
                        // In multi scope the first node found is kept for good, and registration
                        // is completed here if SetFeature could not do it.
                        if (m_CAFData == null)
                            m_CAFData = data;
                        if (!m_bRegistered)
                            RegisterObserver();
                        UpdateValues();
                        break;
                    }
                }
            }
            else if (m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ACFSCOPE_SINGLE)
            {
                // In single scope the node is looked up again in the active channel's own list on
                // each call, so m_CAFData follows channel switches.
                uint nActiveChannelIndex = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;

                HWServerConnection.ServerStateNode_CameraChannel curChannel = GetChannelFromIndex((int)nActiveChannelIndex);
                
                if (curChannel != null)
                {
                    foreach (HWServerConnection.ServerStateNode_CameraAdvancedFeatureData data in curChannel.AdvancedFeatureDataList)
                    {
                        BRABETIX.ECameraAdvancedFeature eId = (BRABETIX.ECameraAdvancedFeature)data.FeatureID.Value;

                        if (eId == m_eFeature)
                        {
                            m_CAFData = data;
                            UpdateValues();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removing the handler before adding it means repeated calls leave exactly one
        /// subscription.
        /// </summary>
        public void RegisterObserver()
        {
            m_Observer.UpdateEvent -= new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
            if (m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ACFSCOPE_SINGLE)
            {
                m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
                m_bRegistered = true;
            }
            else if (m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ACFSCOPE_MULTI)
            {
                // The loop only checks that the feature is in the global list; what it registers
                // are m_CAFData's nodes, not the loop variable's.
                foreach (HWServerConnection.ServerStateNode_CameraAdvancedFeatureData data in
                    HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
                {
                    BRABETIX.ECameraAdvancedFeature eId = (BRABETIX.ECameraAdvancedFeature)data.FeatureID.Value;

                    if (eId == m_eFeature && m_CAFData != null)
                    {
                        m_Observer.Register(m_CAFData.IsEnabled);
                        m_Observer.Register(m_CAFData.DoubleValue);
                        m_bRegistered = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors RegisterObserver for the same scope, then detaches the handler.
        /// </summary>
        public void UnRegisterObserver()
        {
            if (m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ACFSCOPE_SINGLE)
            {
                m_Observer.UnRegister(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
                m_bRegistered = false;
            }
            else if (m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ACFSCOPE_MULTI)
            {
                foreach (HWServerConnection.ServerStateNode_CameraAdvancedFeatureData data in
                    HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
                {
                    BRABETIX.ECameraAdvancedFeature eId = (BRABETIX.ECameraAdvancedFeature)data.FeatureID.Value;

                    if (eId == m_eFeature && m_CAFData != null)
                    {
                        m_Observer.UnRegister(m_CAFData.IsEnabled);
                        m_Observer.UnRegister(m_CAFData.DoubleValue);
                        m_bRegistered = false;
                        break;
                    }
                }
            }
            // This also detaches the update handler, which RegisterObserver attaches again.
            m_Observer.UpdateEvent -= new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);

        }

        #region private & protected

        /// <summary>
        /// Called when a watched node changes. A refresh runs only while
        /// IsCameraAdvancedFeaturesActive is true, but the checkbox enable state for single scope
        /// is set either way.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            bool bActiveInClient = HWServerConnection.ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive.Value;
            if (m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ACFSCOPE_SINGLE)
            {
                if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex))
                {
                    uint nIndex = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
                    // An active index of 3000 disables the checkbox, as UpdateValues also does.
                    if (nIndex == 3000)
                        lmsCheckBox1.Enabled = false;
                    else
                        lmsCheckBox1.Enabled = true;

                    if(bActiveInClient)
                        UpdateData();
                }
            }
            else if (m_eScope == BRABETIX.ECameraAdvancedFeatureScope.ACFSCOPE_MULTI)
            {
                if (m_CAFData != null)
                {
                    if ((m_Observer.HasEntryChanged(m_CAFData.IsEnabled)) || (m_Observer.HasEntryChanged(m_CAFData.DoubleValue)))
                    {
                        if (bActiveInClient)
                            UpdateData();
                    }
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_bEnableDividerDrawing)
            {
                Graphics tgraphics = e.Graphics;
                // A one-pixel-high rectangle at Height - 1 shows as a line along the bottom of the
                // control.
                tgraphics.DrawRectangle(System.Drawing.Pens.DarkGray, 0, this.Height - 1, this.Width, 1);
            }
        }

        /// <summary>
        /// Copies the node's value and enabled flag into the controls. ValueWithoutEvent keeps
        /// lmsTrackBar1_ValueChanged from writing the value straight back. Example: a DoubleValue
        /// of 7.9 becomes 7. A value outside the slider range leaves the slider and text as they
        /// were, but the enable state is still applied.
        /// </summary>
        private void UpdateValues()
        {
            if (m_CAFData != null)
            {
                bool bIsEnabled = false;
                uint nIndex = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
                if (nIndex != 3000)
                {
                    double dValue = m_CAFData.DoubleValue.Value;
                    m_nValue = (int)dValue;
                    if (IsValueInRange(m_nValue))
                    {
                        lmsTrackBar1.ValueWithoutEvent = m_nValue;
                        lmsTextBox1.Text = m_nValue.ToString();
                    }
                    bIsEnabled = m_CAFData.IsEnabled.Value;
                    lmsCheckBox1.Enabled = true;
                }
                else
                {
                    // Here bIsEnabled stays false, so UpdateEnableState unchecks the checkbox and
                    // disables the slider and the text box.
                    lmsCheckBox1.Enabled = false;
                }
                UpdateEnableState(bIsEnabled);
            }
        }

        private void UpdateEnableState(bool bEnabled)
        {
            lmsCheckBox1.Checked = bEnabled;
            lmsTrackBar1.Enabled = bEnabled;
            lmsTextBox1.Enabled = bEnabled;

        }

        /// <summary>
        /// Both bounds are inclusive and are read from the track bar, so the result depends on
        /// InitRange having run.
        /// </summary>
        private bool IsValueInRange(int nValue)
        {
            if (nValue >= lmsTrackBar1.Minimum && nValue <= lmsTrackBar1.Maximum)
                return true;
            return false;
        }

        /// <summary>
        /// Parses the submitted text. If the number is in range and differs from m_nValue, it
        /// writes the number to the node, notifies the observer and moves the slider without an
        /// event. Otherwise the text is reset to the slider value. Example: with a range of 0 to
        /// 10, entering 15 restores the slider's number. Text that is not a number throws inside
        /// Convert and is caught, which leaves the typed text as it is.
        /// </summary>
        private void SubmitValues()
        {
            int nValue = -1;
            string strValue = lmsTextBox1.Text;

            try
            {
                nValue = Convert.ToInt32(strValue);
                if (IsValueInRange(nValue) && nValue != m_nValue)
                {
                    m_nValue = nValue;
                    if (m_CAFData != null)
                    {
                        m_CAFData.DoubleValue.Value = (double)nValue;
                        m_Observer.Update();
                    }
                    lmsTrackBar1.ValueWithoutEvent = nValue;
                }
                else
                {
                    lmsTextBox1.Text = lmsTrackBar1.Value.ToString();
                }
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;

            }
        }

        /// <summary>
        /// An index inside the channel list returns that entry. An index beyond the list returns
        /// the AutoFocusHS WF channel when that is active, and null otherwise, in which case
        /// UpdateData skips the refresh.
        /// </summary>
        private HWServerConnection.ServerStateNode_CameraChannel GetChannelFromIndex(int nActiveIndex)
        {
            bool bAutoFocusHSActive = HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();
            HWServerConnection.ServerStateNode_CameraChannel curChannel = null;
            if (nActiveIndex < HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.Count && nActiveIndex >= 0)
            {
                if (nActiveIndex >= 0)
                {
					curChannel = (HWServerConnection.ServerStateNode_CameraChannel) HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList[nActiveIndex];
                }
            }
            else if (bAutoFocusHSActive)
            {
                curChannel = HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel;
            }
            return curChannel;
        }

        /// <summary>
        /// Writes the new enabled flag to the node, then UpdateValues reads the node back, so the
        /// controls end up showing what the node holds. With no node, only the slider and text box
        /// enable state changes.
        /// </summary>
        private void lmsCheckBox1_Click(object sender, EventArgs e)
        {
            bool bEnabled = lmsCheckBox1.Checked;
            lmsTrackBar1.Enabled = bEnabled;
            lmsTextBox1.Enabled = bEnabled;
            if (m_CAFData != null)
            {
                m_CAFData.IsEnabled.Value = bEnabled;
                m_Observer.Update();
            }
            UpdateValues();
        }

        /// <summary>
        /// Fires only for value changes made through the slider's event path; code that sets the
        /// value uses ValueWithoutEvent and does not reach this handler.
        /// </summary>
        private void lmsTrackBar1_ValueChanged(object sender, EventArgs e)
        {
            int nValue = lmsTrackBar1.Value;
            lmsTextBox1.Text = nValue.ToString();
            m_nValue = nValue;
            if (m_CAFData != null)
            {
                m_CAFData.DoubleValue.Value = (double)nValue;
                m_Observer.Update();
            }
        }

        private void lmsTextBox1_TextSubmitted(object sender, EventArgs e)
        {
            this.SubmitValues();
        }

        /// <summary>
        /// Blocks every key that is neither a Char.IsNumber character nor backspace, so a minus
        /// sign cannot be typed and negative values can only come from the node.
        /// </summary>
        private void lmsTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsNumber(e.KeyChar)) //Test if its a number
            {
                if (e.KeyChar != BACKSPACE)
                {
                    e.Handled = true;
                }
            }
        }
        #endregion
    }
}
