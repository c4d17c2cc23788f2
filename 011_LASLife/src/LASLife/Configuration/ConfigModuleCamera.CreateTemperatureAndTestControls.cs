/*
 * Builds two panels on the blank tab page: a temperature panel and an internal-trigger panel. The
 * temperature panel reads its starting values from the hardware server state tree: the cooler
 * switch sets the "Cooler on" radio button, and the temperature set value fills the desired box.
 * User changes go out through event handlers attached here: the cooler radio button,
 * desired-temperature submit, track bar value change and trigger checkbox. Each control is placed
 * from the bounds of the one above it, so creation order decides layout. m_PanelHistogram,
 * m_PanelResolution and m_TabPageBlank must already exist, or these methods throw.
 */
using System;
using SoftwarePatterns;
using VelmeTro.GUI;
using HWServerConnection;
using VelmeTro.General;
using System.Drawing;
using System.Windows.Forms;

namespace LASLife.Configuration
{
	/// <summary>
	/// Specific module for camera
	/// </summary>
    public partial class ConfigModuleCamera : ConfigBaseModule
    {
        /// <summary>
        /// Builds the temperature panel. Controls are stacked top to bottom, each positioned from
        /// the Bottom or Right of an earlier control.
        /// </summary>
        protected void CreateCameraTemperatureSettings()
        {
            m_PanelTemperature = new LMSControlPanel();
            m_PanelTemperature.PanelStyle = ControlPanelStyle.TileBlue;
            m_PanelTemperature.Floating = false;
            m_PanelTemperature.Text = "Temperature Settings";
            m_PanelTemperature.CaptionLine = true;

            m_LabelTemperature = new LMSLabel();
            m_LabelTemperature.Name = "m_LabelTemperature";
            m_LabelTemperature.AutoSize = true;
            m_LabelTemperature.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelTemperature.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelTemperature.Text = "Temperature Settings";

            m_RButtonCoolerOn = new LMSRadioButton();
            m_RButtonCoolerOn.Name = "m_RButtonColor";
            m_RButtonCoolerOn.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_RButtonCoolerOn.Text = "Cooler on";
            // The cast throws InvalidCastException if the server returns anything other than a
            // boxed bool. The handler is attached only after Checked is set, so this initial value
            // does not fire it.
            m_RButtonCoolerOn.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.SwitchCooler.Get();
            m_RButtonCoolerOn.CheckedChanged += new EventHandler(m_RButtonCoolerOn_CheckedChanged);

            m_RButtonCoolerOff = new LMSRadioButton();
            m_RButtonCoolerOff.Name = "m_RButtonNoColor";
            m_RButtonCoolerOff.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_RButtonCoolerOff.Text = "Cooler off";

            // m_LabelTemperature is never positioned, so its Left is 0. This puts "Cooler on" at
            // (25, 30) and "Cooler off" at (25, 30 + 25 + 10 = 65).
            m_RButtonCoolerOn.Location = new Point(m_LabelTemperature.Left +25, 30);
            m_RButtonCoolerOn.Size = new Size(110, 25);
            m_RButtonCoolerOff.Location = new Point(m_LabelTemperature.Left + 25, m_RButtonCoolerOn.Bottom + 10);
            m_RButtonCoolerOff.Size = new Size(110, 25);

            m_LabelCurrTemperature = new LMSLabel();
            m_LabelCurrTemperature.Name = "m_LabelCurrTemperature";
            m_LabelCurrTemperature.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelCurrTemperature.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelCurrTemperature.Text = "Current:";
            m_LabelCurrTemperature.BackColor = Color.Transparent;
            m_LabelCurrTemperature.ForeColor = Color.Black;
            m_LabelCurrTemperature.AutoSize = true;
            // Placed 5 px right of the radio buttons and 10 px below "Cooler off", at (30, 65 + 25
            // + 10 = 100).
            m_LabelCurrTemperature.Location = new Point(m_RButtonCoolerOff.Left + 5, m_RButtonCoolerOff.Bottom + 10);
            m_LabelCurrTemperature.Size = new Size(60, 18);

            // Shows the current temperature for display only. It is disabled and does not
            // auto-submit. Its width comes from the same constant as the desired box so the two
            // line up.
            m_TextBoxTemperature = new RALVONOTextBox();
            m_TextBoxTemperature.Name = "m_TextBoxTemperature";
            m_TextBoxTemperature.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_TextBoxTemperature.TextAlign = HorizontalAlignment.Right;
            m_TextBoxTemperature.AutoSubmit = false;
            m_TextBoxTemperature.Enabled = false;
            // Sits directly to the right of the "Current:" label. The position uses the label's
            // Right as it is at this moment.
            m_TextBoxTemperature.Location = new Point(m_LabelCurrTemperature.Right, m_LabelCurrTemperature.Top);
            m_TextBoxTemperature.Size = new Size(GAIN_CALIBRATION_EMSTEPSIZE, 23);

            m_LabelAdjustTemperature = new LMSLabel();
            m_LabelAdjustTemperature.Name = "m_LabelAdjustTemperature";
            m_LabelAdjustTemperature.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelAdjustTemperature.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelAdjustTemperature.Text = "Desired:";
            m_LabelAdjustTemperature.BackColor = Color.Transparent;
            m_LabelAdjustTemperature.ForeColor = Color.Black;
            m_LabelAdjustTemperature.AutoSize = true;
            // The "Desired:" row sits 5 px below the "Current:" row and shares its left edge.
            m_LabelAdjustTemperature.Location = new Point(m_RButtonCoolerOff.Left + 5, m_LabelCurrTemperature.Bottom + 5);
            m_LabelAdjustTemperature.Size = new Size(60, 18);

            m_TextBoxDesiredTemperature = new RALVONOTextBox();
            m_TextBoxDesiredTemperature.Name = "m_TextBoxDesiredTemperature";
            m_TextBoxDesiredTemperature.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_TextBoxDesiredTemperature.TextAlign = HorizontalAlignment.Right;
            m_TextBoxDesiredTemperature.AutoSubmit = false;
            m_TextBoxDesiredTemperature.Enabled = true;
            // Convert.ToString turns the boxed set value into text and gives an empty string for
            // null. The TextSubmitted handler is attached afterwards, so filling the box here does
            // not submit a value.
            m_TextBoxDesiredTemperature.Text = Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Camera.TemperatureSetValue.Get());
            m_TextBoxDesiredTemperature.Location = new Point(m_LabelAdjustTemperature.Right, m_LabelAdjustTemperature.Top);
            m_TextBoxDesiredTemperature.Size = new Size(GAIN_CALIBRATION_EMSTEPSIZE, 23);
            m_TextBoxDesiredTemperature.TextSubmitted += new EventHandler(m_TextBoxDesiredTemperature_TextSubmitted);
            // The units label sits 5 px under the desired-temperature box and is left-aligned with
            // it.
            m_LabelIntensityC = new LMSLabel();
            m_LabelIntensityC.Name = "m_LabelIntensityB";
            m_LabelIntensityC.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelIntensityC.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelIntensityC.BackColor = Color.Transparent;
            m_LabelIntensityC.ForeColor = Color.Black;
            m_LabelIntensityC.Text = "Degrees [C]";
            m_LabelIntensityC.Size = new Size(70, 23);
            m_LabelIntensityC.Location = new Point(m_TextBoxDesiredTemperature.Left, m_TextBoxDesiredTemperature.Bottom + 5);

            // Minimum, Maximum and Value are not set here, so the track bar starts with its
            // default range.
            m_TrackBarTemperature = new RALVONOTrackBar();
            m_TrackBarTemperature.Name = "m_TrackBarPixelSize";
            m_TrackBarTemperature.TickFrequency = 10;
            m_TrackBarTemperature.Width = 140;
            m_TrackBarTemperature.ColorFiller = true;
            m_TrackBarTemperature.GradientFillColor_1 = System.Drawing.Color.Blue;
            m_TrackBarTemperature.GradientFillColor_2 = System.Drawing.Color.White;
            m_TrackBarTemperature.UseGradientFillColoring = true;
            // The width of 140 set above is replaced by the Size below.
            m_TrackBarTemperature.Location = new Point(m_RButtonCoolerOff.Left, m_LabelIntensityC.Bottom + 5);
            // Width is taken from the temperature panel as it is now. The panel's size is only
            // copied from the histogram panel further down, so this uses its earlier width.
            m_TrackBarTemperature.Size = new Size(m_PanelTemperature.Width - m_RButtonCoolerOff.Left, 32);
            m_TrackBarTemperature.ValueChanged += new System.EventHandler(this.m_TrackBarTemperature_ValueChanged);

            m_LabelIntensityA = new LMSLabel();
            m_LabelIntensityA.Name = "m_LabelIntensityA";
            m_LabelIntensityA.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelIntensityA.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelIntensityA.BackColor = Color.Transparent;
            m_LabelIntensityA.ForeColor = Color.Black;
            // The label text is read from Minimum once, at creation. It does not follow later
            // changes to Minimum unless it is updated again.
            m_LabelIntensityA.Text = m_TrackBarTemperature.Minimum.ToString();
            m_LabelIntensityA.Location = new Point(m_TrackBarTemperature.Left, m_TrackBarTemperature.Bottom + 1);
            m_LabelIntensityA.Size = new Size(35, 15);

            m_LabelIntensityB = new LMSLabel();
            m_LabelIntensityB.Name = "m_LabelIntensityB";
            m_LabelIntensityB.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelIntensityB.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelIntensityB.BackColor = Color.Transparent;
            m_LabelIntensityB.ForeColor = Color.Black;
            // Anchored 30 px left of the track bar's right edge. At 35 px wide, it reaches 5 px
            // past that edge.
            m_LabelIntensityB.Location = new Point(m_TrackBarTemperature.Right - 30, m_TrackBarTemperature.Bottom + 1);
            m_LabelIntensityB.Size = new Size(35, 15);

            // Four scan-dependent enablers are created with no control passed in and are kept in
            // fields.
            this.CoolerEnabler = new LASLife.Modules.ScanDependentEnabler();

            this.CoolerEnabler1 = new LASLife.Modules.ScanDependentEnabler();

            this.TemperatureEnabler = new LASLife.Modules.ScanDependentEnabler();

            this.TemperatureEnabler1 = new LASLife.Modules.ScanDependentEnabler();

            // Copies the histogram panel's size, so both tiles match. m_PanelHistogram must be
            // non-null here.
            m_PanelTemperature.Size = m_PanelHistogram.Size;
            m_PanelTemperature.Controls.Add(m_RButtonCoolerOn);
            m_PanelTemperature.Controls.Add(m_RButtonCoolerOff);
            m_PanelTemperature.Controls.Add(m_LabelCurrTemperature);
            m_PanelTemperature.Controls.Add(m_LabelAdjustTemperature);
            m_PanelTemperature.Controls.Add(m_TextBoxTemperature);
            m_PanelTemperature.Controls.Add(m_TextBoxDesiredTemperature);
            m_PanelTemperature.Controls.Add(m_TrackBarTemperature);
            m_PanelTemperature.Controls.Add(m_LabelIntensityA);
            m_PanelTemperature.Controls.Add(m_LabelIntensityB);
            m_PanelTemperature.Controls.Add(m_LabelIntensityC);
            // The finished panel becomes visible only once it is added to the tab page.
            m_TabPageBlank.Controls.Add(m_PanelTemperature);
        }
        /// <summary>
        /// Builds the internal-trigger panel, whose only child control is the checkbox.
        /// </summary>
        protected void CreateTestControls()
        {
            #region TestControls
            m_PanelTestControls = new LMSControlPanel();
            m_PanelTestControls.PanelStyle = ControlPanelStyle.TileBlue;
            m_PanelTestControls.Floating = false;
            m_PanelTestControls.Text = "InternalTrigger";
            m_PanelTestControls.CaptionLine = true;

            m_LabelTestControls = new LMSLabel();
            m_LabelTestControls.Name = "m_LabelTestControls";
            m_LabelTestControls.Font = FontHelper.GetUnivers57Font(9.0f, FontStyle.Bold);
            m_LabelTestControls.AutoSize = true;
            m_LabelTestControls.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_LabelTestControls.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelTestControls.Text = "InternalTrigger";

            m_CheckBoxTestControls = new LMSCheckBox();
            m_CheckBoxTestControls.Name = "m_CheckBoxTestControls";
            m_CheckBoxTestControls.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            m_CheckBoxTestControls.Text = "Internal Trigger";
            // The handler is attached before Checked is ever set, and Checked is not set in this
            // method.
            m_CheckBoxTestControls.CheckedChanged += new System.EventHandler(this.m_CheckBoxTestControls_CheckedChanged);
            // The checkbox goes straight into a new enabler. The enabler lives only in this local
            // variable, so the class keeps no field reference to it.
            LASLife.Modules.ScanDependentEnabler testControlsEnabler
            = new LASLife.Modules.ScanDependentEnabler(m_CheckBoxTestControls);
            // m_LabelTestControls is never positioned, so its Left is 0 and the checkbox lands at
            // (25, 30).
            m_CheckBoxTestControls.Location = new Point(m_LabelTestControls.Left + 25, 30);
            m_CheckBoxTestControls.Size = new Size(180, 25);


            // Copies the resolution panel's size, so m_PanelResolution must already exist when
            // this runs.
            m_PanelTestControls.Size = m_PanelResolution.Size;
            m_PanelTestControls.Controls.Add(m_CheckBoxTestControls);

            m_TabPageBlank.Controls.Add(m_PanelTestControls);
            #endregion

        }
    }
}
