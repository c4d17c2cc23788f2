using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

using HWServerConnection;
using SoftwarePatterns;
using LASLife.Forms;

namespace LASLife.Modules
{
    /// <summary>
    /// Vertical slider of the STED beam selection. It shows and sets the beam selection position
    /// (FilterSpectrumPos) in percent; the label under the slider shows the slider's Text.
    /// </summary>
    public class ModuleZDonutSlider : ModuleAOTFSlider
    {
        /// <summary>
        /// Beam selection node the slider edits.
        /// </summary>
        protected ServerStateNode_STEDBeamSelection m_BeamSelectionNode = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="BeamSelectionNode">Beam selection node whose position the slider edits.</param>
        public ModuleZDonutSlider(ServerStateNode_STEDBeamSelection BeamSelectionNode)
            : base()
        {
            m_BeamSelectionNode = BeamSelectionNode;

            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnBeamSelectionUpdate);
            m_Observer.Register(m_BeamSelectionNode.FilterSpectrumPos);
            m_Observer.Register(m_BeamSelectionNode.CanDo);

            // The slider shows the current position at once, not only after the next change.
            UpdateValues();
        }

        /// <summary>
        /// Follows the position and the availability of the beam selection.
        /// </summary>
        private void OnBeamSelectionUpdate(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(m_BeamSelectionNode.FilterSpectrumPos) ||
                m_Observer.HasEntryChanged(m_BeamSelectionNode.CanDo))
            {
                UpdateValues();
            }
        }

        /// <summary>
        /// Sets slider, label and enabled state from the node without sending the value back.
        /// </summary>
        private void UpdateValues()
        {
            double dPos = m_BeamSelectionNode.FilterSpectrumPos.Value;
            dPos = Math.Min(m_SliderAOTF.Maximum, Math.Max(m_SliderAOTF.Minimum, dPos));

            // Values between 0 and 1 are shown as 1, so a small share never looks like zero.
            m_SliderAOTF.ValueWithoutEvent = (dPos > 0 && dPos < 1) ? 1 : Convert.ToInt32(dPos);
            this.Enabled = m_BeamSelectionNode.CanDo.Value;
            SetIntensityText();
        }

        /// <summary>
        /// Writes the moved slider to the beam selection.
        /// </summary>
        protected override void OnValueChanged(object sender, EventArgs e)
        {
            m_BeamSelectionNode.FilterSpectrumPos.Set((double)m_SliderAOTF.Value);
            m_Observer.Update();
            SetIntensityText();
            SendValueChangedEvent();
        }

        /// <summary>
        /// Shows the position in percent, with more decimals for small values.
        /// </summary>
        protected override void SetIntensityText()
        {
            double dPos = m_BeamSelectionNode == null ? 0.0 : m_BeamSelectionNode.FilterSpectrumPos.Value;

            // Example: 0.256 shows as "0.26 %", 3.46 as "3.5 %", 42.7 as "43 %".
            if (dPos < 10.0)
            {
                if (dPos < 0.5)
                    dPos = Math.Round(dPos, 2);
                else
                    dPos = Math.Round(dPos, 1);
            }
            else
            {
                dPos = Math.Round(dPos, 0);
            }

            m_LabelIntensity.Text = dPos.ToString() + " %";
            m_LabelIntensity.Update();
        }

        /// <summary>
        /// Lets the user type the position; the value is clipped to the slider range.
        /// </summary>
        protected override void m_LabelIntensity_Click(object sender, EventArgs e)
        {
            FormValueInput dlg = new FormValueInput();
            dlg.Value = Math.Round(m_BeamSelectionNode.FilterSpectrumPos.Value, 2).ToString();
            dlg.Unit = " %";
            dlg.Text = "STED beam selection: " + this.Text;
            // place it above the label
            dlg.Location = new Point(ScreenPos.X - dlg.Size.Width / 2, ScreenPos.Y - dlg.Size.Height);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    double dVal = Convert.ToDouble(dlg.Value);
                    dVal = Math.Min(m_SliderAOTF.Maximum, dVal);
                    dVal = Math.Max(m_SliderAOTF.Minimum, dVal);
                    m_SliderAOTF.ValueWithoutEvent = Convert.ToInt32(dVal);
                    m_BeamSelectionNode.FilterSpectrumPos.Set(dVal);

                    SubjectManager.Update();
                }
                catch (Exception ex)
                {
                    DebugSystem.Trace(ex.ToString());
                    RALVONOMessageBox.Show("Sorry, this is not a valid number.");
                }
            }
        }

        /// <summary>
        /// The label under the slider names the slider, as its Text says.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (m_LabelWavelength != null)
                m_LabelWavelength.Text = this.Text;
        }
    }
}
