/*
 * Builds the DIC settings panel: a prism combo box and a bias slider with a read-only value box,
 * laid out inside the inherited internal control panel. At construction, the bias range is read
 * from the microscope state, and the slider's fixed 0–100 positions are mapped linearly onto it.
 * UpdateSettings fills the prism list and reloads the bias from the server state using setters
 * that avoid the change handlers. User edits then flow the other way: each handler writes the
 * prism index or converted bias value to the server state and raises the observer update event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASLife.Modules
{
    public class ContrastMethodExtensionPanel_DIC : ContrastMethodExtensionPanel
    {
        private VelmeTro.GUI.LMSLabel m_lblDICPrism;
        private VelmeTro.GUI.LMSComboBox m_cbDICPrism;

        private VelmeTro.GUI.LMSLabel m_lblDICBias;
        private VelmeTro.GUI.LMSLabel m_lblDICBiasPlus;
        private VelmeTro.GUI.LMSLabel m_lblDICBiasMinus;
        private VelmeTro.GUI.RALVONOTrackBar m_sliderDICBias;
        private VelmeTro.GUI.RALVONOTextBox m_tbDICBiasValue;

        /// <summary>
        /// These defaults apply when the microscope cannot do DIC bias: bias 0..100 maps one-to-one
        /// onto slider 0..100.
        /// </summary>
        private bool m_bCanDoBias = false;
        private int m_nBiasRangeMin = 0;
        private int m_nBiasRangeMax = 100;
        private int m_nBiasTotalRange = 100;
        private int m_nBiasStepsize = 10;
        private int m_nSliderTotalRange = 100;

        public ContrastMethodExtensionPanel_DIC()
            : base()
        {
            InitControls();
            // Must follow InitControls, because it reads and configures m_sliderDICBias.
            InitBiasRanges();
        }

        public void InitControls()
        {
            m_lblDICPrism = new LMSLabel();
            m_cbDICPrism = new LMSComboBox();
            m_lblDICBias = new LMSLabel();
            m_lblDICBiasPlus = new LMSLabel();
            m_lblDICBiasMinus = new LMSLabel();
            m_sliderDICBias = new RALVONOTrackBar();
            m_tbDICBiasValue = new RALVONOTextBox();

            theInternalControlPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            theInternalControlPanel.CaptionLine = false;
            theInternalControlPanel.CornerType = RoundedCorner.ALL;
            theInternalControlPanel.Name = "theInternalControlPanel";
            theInternalControlPanel.PanelStyle = ControlPanelStyle.STANDARD;
            theInternalControlPanel.Size = new Size(220, 60);
            theInternalControlPanel.Dock = DockStyle.Fill;
            theInternalControlPanel.Visible = true;

            m_lblDICPrism.Size = new Size(35, 20);
            m_lblDICPrism.Location = new Point(15, 10);
            m_lblDICPrism.Text = "Prism";

            m_cbDICPrism.Size = new Size(90, 20);
            m_cbDICPrism.Location = new Point(55, 6);
            m_cbDICPrism.Items.Add("C1");
            m_cbDICPrism.Items.Add("D");
            m_cbDICPrism.ReadOnly = true;
            m_cbDICPrism.SelectedIndexChanged += new EventHandler(m_cbDICPrism_SelectedIndexChanged);
            // A -1 selection is not written to the server, since the SelectedIndexChanged handler
            // ignores negative indices.
            m_cbDICPrism.SelectedIndex = -1;

            m_lblDICBias.Size = new Size(35, 20);
            m_lblDICBias.Location = new Point(15, 35);
            m_lblDICBias.Text = "Bias";

            m_sliderDICBias.Minimum = 0;
            m_sliderDICBias.Maximum = 100;
            m_sliderDICBias.Value = 50;
            m_sliderDICBias.TickFrequency = 10;
            m_sliderDICBias.Size = new Size(150, 20);
            m_sliderDICBias.Location = new Point(55, 32);
            m_sliderDICBias.ValueChanged += new EventHandler(m_sliderDICBias_ValueChanged);

            m_lblDICBiasPlus.Size = new Size(10, 20);
            m_lblDICBiasPlus.Location = new Point(m_sliderDICBias.Right, 35);
            m_lblDICBiasPlus.Text = "+";

            m_lblDICBiasMinus.Size = new Size(10, 20);
            m_lblDICBiasMinus.Location = new Point(m_sliderDICBias.Left - m_lblDICBiasMinus.Width, 35);
            m_lblDICBiasMinus.Text = "-";

            m_tbDICBiasValue.Text = "0";
            m_tbDICBiasValue.Size = new Size(50, 20);
            m_tbDICBiasValue.Location = new Point(m_cbDICPrism.Right + 10, 8);
            m_tbDICBiasValue.ReadOnly = true;
            m_tbDICBiasValue.TextAlign = HorizontalAlignment.Center;
            // Shows the slider's initial 50 until UpdateSettings replaces it with the real bias.
            m_tbDICBiasValue.Text = m_sliderDICBias.Value.ToString();

            theInternalControlPanel.Controls.Add(m_lblDICBiasMinus);
            theInternalControlPanel.Controls.Add(m_lblDICBiasPlus);
            theInternalControlPanel.Controls.Add(m_tbDICBiasValue);
            theInternalControlPanel.Controls.Add(m_sliderDICBias);
            theInternalControlPanel.Controls.Add(m_cbDICPrism);
            theInternalControlPanel.Controls.Add(m_lblDICBias);
            theInternalControlPanel.Controls.Add(m_lblDICPrism);

            this.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.Location = new Point(24, 24);
            this.Name = "ContrastMethodExtensionPanel_DIC";
            this.Size = new Size(220, 60);
            this.BackColor = Color.Transparent;
            this.Visible = false;
            // The controls live in theInternalControlPanel, which fills this panel. The whole
            // panel starts hidden.
            this.Controls.Add(theInternalControlPanel);
        }


        void InitBiasRanges()
        {
            // If bias is unsupported, the defaults stay in place and the slider is disabled.
            m_bCanDoBias = HWServerConnection.ServerStateNode_Root.Instance.Microscope.CanDoDICBias.Value;
            if (m_bCanDoBias)
            {
                m_nBiasRangeMin = HWServerConnection.ServerStateNode_Root.Instance.Microscope.DIC.BiasRangeMin.Value;
                m_nBiasRangeMax = HWServerConnection.ServerStateNode_Root.Instance.Microscope.DIC.BiasRangeMax.Value;

                // Both branches give max − min. For example, min −50 and max 150 give 200.
                if (m_nBiasRangeMin < 0)
                    m_nBiasTotalRange = -1 * m_nBiasRangeMin + m_nBiasRangeMax;
                else
                    m_nBiasTotalRange = m_nBiasRangeMax - m_nBiasRangeMin;

                // Only ranges above 100 change the step. For example, 250 / 100 truncates to 2.
                if (m_nBiasTotalRange > 100)
                    m_nBiasStepsize = (int)(m_nBiasTotalRange / 100);

                m_sliderDICBias.Minimum = 0;
                m_sliderDICBias.Maximum = 100;
                m_nSliderTotalRange = m_sliderDICBias.Maximum - m_sliderDICBias.Minimum;
            }
            else
            {
                m_sliderDICBias.Enabled = false;
            }
        }


        /// <summary>
        /// Endpoints return the exact range limits. Other positions scale linearly with integer
        /// division. With min −50, max 150 and total 200, position 25 gives 25*200/100 = 50, so the
        /// bias is −50 + 50 = 0.
        /// </summary>
        int ConvertSliderToBias(int nSliderPos)
        {
            if (nSliderPos == m_sliderDICBias.Minimum)
                return m_nBiasRangeMin;

            if (nSliderPos == m_sliderDICBias.Maximum)
                return m_nBiasRangeMax;

            int nBiasOffset = (nSliderPos * m_nBiasTotalRange) / m_nSliderTotalRange;
            if (m_nBiasRangeMin < 0)
                return m_nBiasRangeMin + nBiasOffset;
            else
                return m_nBiasRangeMin + nBiasOffset;
        }

        /// <summary>
        /// Inverse of ConvertSliderToBias. With min −50, max 150 and total 200, bias 0 gives offset
        /// 50, so the position is 100*50/200 = 25. Results truncate toward zero.
        /// </summary>
        int ConvertBiasToSlider(int nBiasValue)
        {
            if (nBiasValue == m_nBiasRangeMin)
                return m_sliderDICBias.Minimum;

            if (nBiasValue == m_nBiasRangeMax)
                return m_sliderDICBias.Maximum;

            int nBiasOffset = 0;
            if (m_nBiasRangeMin < 0)
                nBiasOffset = (-1 * m_nBiasRangeMin) + nBiasValue;
            else
                nBiasOffset = nBiasValue - m_nBiasRangeMin;

            int nSliderPos = (m_nSliderTotalRange * nBiasOffset) / m_nBiasTotalRange;
            return nSliderPos;
        }


        /// <summary>
        /// Is executed when contrast method extension panel is activated.
        /// </summary>
        /// <param name="currentChannel"></param>
        public override void UpdateSettings(HWServerConnection.ServerStateNode_CameraChannel currentChannel)
        {
            // The combo items are exactly the strings in the server's DIC shearing list, in order.
            // Each entry is cast to string.
            Array shearingObjs = HWServerConnection.ServerStateNode_Root.Instance.Microscope.DICShearingList.Get();
            int nShearingIndex = HWServerConnection.ServerStateNode_Root.Instance.Microscope.DICShearingIndex.Value;
            bool bValidShearingIndex = true;

            // Resetting to -1 first triggers no server write, because the handler skips negative
            // indices.
            m_cbDICPrism.SelectedIndex = -1;
            m_cbDICPrism.Items.Clear();
            m_cbDICPrism.Text = "";

            if (shearingObjs.GetLength(0) > 0)
            {
                for (int iInd = 0; iInd < shearingObjs.GetLength(0); iInd++)
                {
                    string sShearingValue = (string)shearingObjs.GetValue(iInd);
                    m_cbDICPrism.Items.Add(sShearingValue);
                }
            }

            if (m_cbDICPrism.Items.Count > 0 && nShearingIndex >= 0)
            {
                // Sets the selection through the WithoutEvent setter, so
                // m_cbDICPrism_SelectedIndexChanged does not write the index back to the server.
                m_cbDICPrism.SelectedIndexWithoutEvent = nShearingIndex;

                // A single prism leaves nothing to choose, so the combo is disabled.
                if (m_cbDICPrism.Items.Count > 1)
                    m_cbDICPrism.Enabled = true;
                else
                    m_cbDICPrism.Enabled = false;

                m_sliderDICBias.Enabled = true;
                m_tbDICBiasValue.Enabled = true;
            }
            else
            {
                // Reached when the list is empty or the server index is negative. The slider is
                // reset without raising its event, so no bias is written.
                bValidShearingIndex = false;

                m_cbDICPrism.SelectedIndex = -1;
                m_cbDICPrism.Enabled = false;

                m_sliderDICBias.ValueWithoutEvent = m_sliderDICBias.Minimum;
                m_sliderDICBias.Enabled = false;
                m_tbDICBiasValue.Text = "0";
                m_tbDICBiasValue.Enabled = false;
            }

            // The bias is reloaded only when it is supported and a prism is selected. Otherwise
            // the slider keeps its earlier position.
            if (m_bCanDoBias)
            {
                if (bValidShearingIndex)
                {
                    int nCurrentBiasValue = HWServerConnection.ServerStateNode_Root.Instance.Microscope.DIC.BiasValue.Value;
                    m_sliderDICBias.ValueWithoutEvent = ConvertBiasToSlider(nCurrentBiasValue);
                    m_tbDICBiasValue.Text = nCurrentBiasValue.ToString();
                }
            }
        }


        #region control events

        /// <summary>
        /// DIC bias changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_sliderDICBias_ValueChanged(object sender, EventArgs e)
        {
            // Converts the slider position to a bias value, displays it, writes it to the server,
            // and notifies observers.
            int nSliderPos = m_sliderDICBias.Value;
            int nBiasValue = ConvertSliderToBias(nSliderPos);

            m_tbDICBiasValue.Text = nBiasValue.ToString();
            HWServerConnection.ServerStateNode_Root.Instance.Microscope.DIC.BiasValue.Value = nBiasValue;

            FireObserverUpdateEvent();
        }

        /// <summary>
        /// DIC prism changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_cbDICPrism_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nIndex = m_cbDICPrism.SelectedIndex;
            // Only real selections are written. Clearing to -1 in UpdateSettings is ignored here.
            if (nIndex > -1)
            {
                HWServerConnection.ServerStateNode_Root.Instance.Microscope.DICShearingIndex.Value = nIndex;
                FireObserverUpdateEvent();
            }
        }

        #endregion
    }
}
