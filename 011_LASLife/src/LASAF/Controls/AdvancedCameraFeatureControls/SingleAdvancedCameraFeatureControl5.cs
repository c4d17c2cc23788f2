/*
 * Shows one advanced camera feature as a check box with a read-only number box and a scope icon,
 * and keeps them in step with server state nodes through an observer. SetFeature must run first:
 * it stores the feature, scope and caption, builds the tooltip and registers the observer. For
 * WIDEFIELD scope the feature data comes from the channel list's shared AdvancedFeatureDataList
 * and its IsEnabled and DoubleValue nodes are watched. For SINGLECHANNEL scope only the active
 * channel index is watched, and the data is looked up again in the active channel on each update.
 * Observer events lead to UpdateData and UpdateValues, while a check box click writes IsEnabled
 * back to the node.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using ResLibrary;
using HWServerConnection;
using MacroInterface;
using SoftwarePatterns;
using BRABETIX;

namespace LASAF.Controls.AdvancedCameraFeatureControls
{
    public partial class SingleAdvancedCameraFeatureControl5 : UserControl, ISingleAdvancedCameraFeatureInterface
    {
        #region Fields

        /// <summary>
        /// Stays UNDEFINED until SetFeature runs; with UNDEFINED the feature-matching loops in
        /// UpdateData and RegisterObserver never match a real feature.
        /// </summary>
        protected ECameraAdvancedFeature m_eFeature = ECameraAdvancedFeature.UNDEFINED;
        /// <summary>
        /// Picks the branch in UpdateData, RegisterObserver, UnRegisterObserver and
        /// OnUpdateObserver; an UNDEFINED scope makes all of them do nothing apart from handler
        /// detach and reattach.
        /// </summary>
        protected ECameraAdvancedFeatureScope m_eScope = ECameraAdvancedFeatureScope.UNDEFINED;
        protected bool m_bEnableDividerDrawing;
        protected bool m_bLiveChangeEnabled;
        protected ToolTip m_ToolTip;
        /// <summary>
        /// In WIDEFIELD scope this is set once and then kept; in SINGLECHANNEL scope UpdateData
        /// replaces it with the active channel's entry on every call.
        /// </summary>
        protected ServerStateNode_CameraAdvancedFeatureData m_CAFData;
        protected IObserver m_Observer;
        /// <summary>
        /// Lets UpdateData in WIDEFIELD scope register the value nodes once the feature data has
        /// been found.
        /// </summary>
        protected bool m_bRegistered;

        #endregion

        #region Private Variables

        /// <summary>
        /// Created anew on each SetFeature call with this control as its argument.
        /// </summary>
        private LASLife.Modules.ScanDependentEnabler m_ScanDependentEnabler;
        #endregion

        public SingleAdvancedCameraFeatureControl5()
        {
            // The handler is attached here so the control reacts to events even before
            // RegisterObserver runs; RegisterObserver removes it first, then adds it, so it is
            // never attached twice.
            m_Observer = SubjectManager.CreateObserver("SingleAdvancedCameraFeatureControl5");
            m_Observer.UpdateEvent += OnUpdateObserver;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Paint styles are set before the designer controls are created.
            InitializeComponent();
        }

        public void EnabledDividerDrawing(bool bEnable)
        {
            m_bEnableDividerDrawing = bEnable;
        }

        public void SetFeature(ECameraAdvancedFeature eFeature, string sCaption, string sButtonText, string sDescriptionText, bool bLiveChangeEnabled, ECameraAdvancedFeatureScope eScope)
        {
            m_eFeature = eFeature;
            m_eScope = eScope;
            m_bLiveChangeEnabled = bLiveChangeEnabled;
            lmsCheckBox1.Text = sCaption;

            m_ScanDependentEnabler = new LASLife.Modules.ScanDependentEnabler(this);

            // Continuous is the inverse of the live-change flag passed to SetFeature.
            m_ScanDependentEnabler.Continuous = !bLiveChangeEnabled;
            // Any scope other than WIDEFIELD or SINGLECHANNEL hides the icon instead of loading a
            // bitmap.
            switch (m_eScope)
            {
                case ECameraAdvancedFeatureScope.WIDEFIELD:
                    pictureBox1.Image = ResObj.Instance.GetBitmap("ID_ICON_ACFSCOPE_MULTI");
                    break;
                case ECameraAdvancedFeatureScope.SINGLECHANNEL:
                    pictureBox1.Image = ResObj.Instance.GetBitmap("ID_ICON_ACFSCOPE_SINGLE");
                    break;
                default:
                    pictureBox1.Visible = false;
                    break;
            }

            // An empty description leaves the control without a tooltip.
            if (sDescriptionText != "")
            {
                m_ToolTip = new ToolTip();
                m_ToolTip.AutoPopDelay = 5000;
                m_ToolTip.InitialDelay = 300;
                m_ToolTip.ReshowDelay = 500;
                m_ToolTip.ShowAlways = true;
                m_ToolTip.SetToolTip(pictureBox1, sDescriptionText);
                m_ToolTip.SetToolTip(lmsCheckBox1, sDescriptionText);
            }

            // In WIDEFIELD scope this registers nothing while m_CAFData is still null, so the
            // value nodes are registered later by UpdateData.
            RegisterObserver();
        }

        public void InitRange(ServerStateNode_CameraAdvancedFeatureProperties AdvancedFeatureProperties)
        {
        }

        /// <summary>
        /// Acknowledges advanced feature values to connected server state node data
        /// </summary>
        public void UpdateData()
        {
            // WIDEFIELD data is shared by all channels, so it is searched in the channel list
            // itself.
            if (m_eScope == ECameraAdvancedFeatureScope.WIDEFIELD)
            {
                foreach (ServerStateNode_CameraAdvancedFeatureData CAFData in ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
                {
                    ECameraAdvancedFeature eFeature = (ECameraAdvancedFeature)CAFData.FeatureID.Value;
                    if (eFeature == m_eFeature)
                    {
                        // Only the first match is stored; later calls keep the same node object
                        // and just refresh the display.
                        if (m_CAFData == null)
                        {
                            m_CAFData = CAFData;
                        }

                        // This is where WIDEFIELD registration normally happens, because
                        // RegisterObserver needs m_CAFData to be set.
                        if (!m_bRegistered)
                            RegisterObserver();

                        UpdateValues();
                        // Only the first entry with this feature ID is used.
                        break;
                    }
                }
            }
            else if (m_eScope == ECameraAdvancedFeatureScope.SINGLECHANNEL)
            {
                uint uiActiveChannelIndex = ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
                // The uint index is cast to int, so in an unchecked context a value such as
                // 4294967295 becomes -1 and GetChannelFromIndex treats it as out of range.
                ServerStateNode_CameraChannel camChannel = GetChannelFromIndex((int)uiActiveChannelIndex);
                // With no channel found, m_CAFData keeps its previous entry and the display is
                // left unchanged.
                if (camChannel != null)
                {
                    foreach (ServerStateNode_CameraAdvancedFeatureData CAFData in camChannel.AdvancedFeatureDataList)
                    {
                        ECameraAdvancedFeature eFeature = (ECameraAdvancedFeature)CAFData.FeatureID.Value;
                        if (eFeature == m_eFeature)
                        {
                            m_CAFData = CAFData;
                            UpdateValues();
                            break;
                        }
                    }
                }
            }
        }

        public void RegisterObserver()
        {
            m_Observer.UpdateEvent -= OnUpdateObserver;
            m_Observer.UpdateEvent += OnUpdateObserver;
            if (m_eScope == ECameraAdvancedFeatureScope.SINGLECHANNEL)
            {
                // Only the index node is watched, so in this scope a change of the feature value
                // inside a channel does not raise an update unless the active index also changes.
                m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
                m_bRegistered = true;
            }
            else if (m_eScope == ECameraAdvancedFeatureScope.WIDEFIELD)
            {
                foreach (ServerStateNode_CameraAdvancedFeatureData CAFData in ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
                {
                    ECameraAdvancedFeature eFeature = (ECameraAdvancedFeature)CAFData.FeatureID.Value;
                    // The loop only checks that the feature is present in the list; the nodes that
                    // are registered come from m_CAFData.
                    if ((eFeature == m_eFeature) && (m_CAFData != null))
                    {
                        m_Observer.Register(m_CAFData.IsEnabled);
                        m_Observer.Register(m_CAFData.DoubleValue);
                        m_bRegistered = true;
                        break;
                    }
                }
            }
        }

        public void UnRegisterObserver()
        {
            if (m_eScope == ECameraAdvancedFeatureScope.SINGLECHANNEL)
            {
                // Releases the same nodes RegisterObserver registered for this scope.
                m_Observer.UnRegister(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
                m_bRegistered = false;
            }
            else if (m_eScope == ECameraAdvancedFeatureScope.WIDEFIELD)
            {
                foreach (ServerStateNode_CameraAdvancedFeatureData CAFData in ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
                {
                    ECameraAdvancedFeature eFeature = (ECameraAdvancedFeature)CAFData.FeatureID.Value;
                    if ((eFeature == m_eFeature) && (m_CAFData != null))
                    {
                        m_Observer.UnRegister(m_CAFData.IsEnabled);
                        m_Observer.UnRegister(m_CAFData.DoubleValue);
                        m_bRegistered = false;
                        break;
                    }
                }
            }
            // This also detaches the update handler, which RegisterObserver attaches again.
            // After this call the control receives no further notifications until
            // RegisterObserver runs again.
            m_Observer.UpdateEvent -= OnUpdateObserver;
        }

        /// <summary>
        /// Called by the SoftwarePattern ObserverHandler.
        /// 
        /// Determines which on the two registered ServerStateNode entries has (probably) changed
        /// (Hint: ReadOnly values could change without notification/without observer call).
        /// 
        /// Performes an additional checking of whether the event is of interest:
        ///   Server state node values may be changed but  may not be valid anymore, and the observer event
        ///   is posted considerably late to this object. This may happen in situation where a valid parameter
        ///   set (e.g. drawing data) has been queued for acknowledge. 
        /// 
        /// 
        /// In case the event is related to a valid parameter set, new update (acknowledge) procedures will be performend.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Read once here; when advanced features are inactive, events change at most the check
            // box enablement and never the values.
            bool bIsActive = ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive.Value;
            if (m_eScope == ECameraAdvancedFeatureScope.SINGLECHANNEL)
            {
                // HasEntryChanged filters out events raised by other registered entries.
                if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex))
                {
                    uint nActiveIndex = ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
                    // The TRANS channel cannot use the feature, so the check box is disabled for
                    // it.
                    if (nActiveIndex == (uint)ECameraChannelIndex.TRANS)
                    {
                        lmsCheckBox1.Enabled = false;
                    }
                    else
                    {
                        lmsCheckBox1.Enabled = true;
                    }

                    if (bIsActive)
                    {
                        UpdateData();
                    }
                }
            }
            else if (m_eScope == ECameraAdvancedFeatureScope.WIDEFIELD)
            {
                // Before UpdateData has found the data there is nothing to compare, so WIDEFIELD
                // events are ignored.
                if (m_CAFData != null)
                {
                    if (m_Observer.HasEntryChanged(m_CAFData.IsEnabled)
                        || m_Observer.HasEntryChanged(m_CAFData.DoubleValue))
                    {
                        if (bIsActive)
                        {
                            UpdateData();
                        }
                    }
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // When enabled, a dark gray line is drawn along the bottom edge after the base
            // painting, across the full width.
            if (m_bEnableDividerDrawing)
            {
                Graphics g = e.Graphics;
                g.DrawRectangle(Pens.DarkGray, 0, this.Height - 1, this.Width, 1);
            }
        }

        private void UpdateValues()
        {
            // With no data resolved yet, neither box is touched.
            if (m_CAFData != null)
            {
                // Stays false for TRANS, so UpdateEnableState unchecks the box and disables the
                // number box while the last shown value remains.
                bool bEnabled = false;
                uint nActiveIndex = ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
                if (nActiveIndex != (uint)ECameraChannelIndex.TRANS)
                {
                    double dValue = m_CAFData.DoubleValue.Value;
                    // double.ToString uses the current culture, so 2.5 may show as "2,5".
                    lmsIntegerBox1.Text = dValue.ToString();
                    bEnabled = m_CAFData.IsEnabled.Value;
                    lmsCheckBox1.Enabled = true;
                }
                else
                {
                    lmsCheckBox1.Enabled = false;
                }

                UpdateEnableState(bEnabled);
            }
        }

        private void UpdateEnableState(bool bEnabled)
        {
            // The number box is enabled only while the feature is checked.
            lmsCheckBox1.Checked = bEnabled;
            lmsIntegerBox1.Enabled = bEnabled;
        }

        /// <summary>
        /// Returns the channel object of the current channel data set and the active channel index.
        /// 
        /// For position indexes valid for the channel array, the correcsponding array item will be returned.
        /// 
        /// For invalid channel indexes a checking of the autofocus HSDT active flag is performed.
        /// In case the turbo AF is not active, null will be returned; otherwise, the transmitted light channel object 
        /// will be returned. 
        /// </summary>
        private ServerStateNode_CameraChannel GetChannelFromIndex(int nActiveIndex)
        {
            // The HS flag is only consulted when the index falls outside the channel list.
            bool bAFisHS = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();
            ServerStateNode_CameraChannel camChannel = null;

            // Valid indexes run from 0 to Count - 1; with Count 3 an index of 3 falls through to
            // the HS branch.
            if (nActiveIndex < ServerStateNode_Root.Instance.Camera.ChannelList.Count && nActiveIndex >= 0)
            {
                if (nActiveIndex >= 0)
                    camChannel = (ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[nActiveIndex];
            }
            else if (bAFisHS)
            {
                // For an out-of-range index with the HS channel active, its WFChannel is returned;
                // otherwise the result stays null.
                camChannel = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel;
            }

            return camChannel;
        }

        private void lmsCheckBox1_Click(object sender, EventArgs e)
        {
            // Uses the checked state the box shows when the handler runs.
            bool bEnabled = lmsCheckBox1.Checked;
            if (m_CAFData != null)
            {
                m_CAFData.IsEnabled.Value = bEnabled;
                // Update notifies the observer side of the new IsEnabled value after it has been
                // written.
                m_Observer.Update();
            }

            // Redraws from the node data, so the check box shows the IsEnabled value read back
            // from the node; with the TRANS channel active it is unchecked and disabled whatever
            // was clicked.
            UpdateValues();
        }
    }
}
