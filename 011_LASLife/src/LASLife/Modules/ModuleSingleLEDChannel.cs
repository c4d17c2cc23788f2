/*
 * A vertical control for one LED channel. From top to bottom it shows the wavelength, the
 * intensity as text, a slider, and a colored check button that switches the channel on or off.
 * Moving the slider updates the intensity text and raises ValueChanged. Clicking the check button
 * stores the active flag, enables or disables the slider, and raises ActiveChanged. Setting
 * properties from code changes the display without raising ActiveChanged. IntensityWithoutEvent
 * updates the slider without raising ValueChanged and is ignored while the user is dragging.
 * Enabled greys out or restores every child control, and the slider color follows the wavelength.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.Drawing;
using VelmeTro.GUI;
using SoftwarePatterns;
using GUISubject;
using HWServerConnection;
using CommonDataStructures;

namespace LASLife.Modules
{
    public class ModuleSingleLEDChannel : RALVONOPanel
    {
        /// <summary>
        /// Vertical, ranging 0–100 by default. Its ValueChanged event drives OnValueChanged.
        /// </summary>
        protected RALVONOTrackBar m_SliderLED;

        protected LMSLabel m_LabelWavelength;
        protected LMSLabel m_LabelIntensity;

        protected LMSColoredCheckButton m_CheckboxActive;

        /// <summary>
        /// Current slider fill color. Set by LaserColor, which EnableAllAControls calls with either
        /// the wavelength color or light gray.
        /// </summary>
        protected Color m_Color;
        protected int m_nWavelength;
        protected int m_nChannelNo;
        /// <summary>
        /// Kept even when a disabled channel unchecks its check button, so re-enabling restores the
        /// previous on/off state.
        /// </summary>
        protected bool m_bActive;
        protected bool m_bEnabled = true;

        /// <summary>
        /// True between a mouse-down and mouse-up on the slider; while set, IntensityWithoutEvent
        /// is ignored.
        /// </summary>
        protected bool m_bSliding;

        private EventHandler m_ValueChanged;
        private EventHandler m_ActiveChanged;

        public ModuleSingleLEDChannel()
            : base()
        {
            CreateControls();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }


        /// <summary>
        /// Stacks the controls from the top: wavelength label at 0, intensity label at 15, slider
        /// from 26 down to the check button. With Height 200 and a check button 20 high, the slider
        /// is 154 high and the button sits at y = 180.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            m_LabelWavelength.Location = new Point(0, 0);
            m_LabelWavelength.Size = new Size(Width, 11);

            m_LabelIntensity.Location = new Point(0, m_LabelWavelength.Bottom + 4);
            m_LabelIntensity.Size = new Size(Width, 11);

            m_SliderLED.Location = new Point(7, m_LabelIntensity.Bottom);
            m_SliderLED.Size = new Size(32, Height - m_SliderLED.Top - m_CheckboxActive.Height);

            m_CheckboxActive.Location = new Point(m_SliderLED.Left + 2, m_SliderLED.Bottom);

        }

        /// <summary>
        /// Called from the constructor, where Width and Height are still their initial values.
        /// OnResize redoes the layout once the size is known.
        /// </summary>
        protected virtual void CreateControls()
        {
            m_SliderLED = new RALVONOTrackBar();
            m_LabelWavelength = new LMSLabel();
            m_LabelIntensity = new LMSLabel();
            m_CheckboxActive = new LMSColoredCheckButton();

            Text = "LEDSlider";


            Controls.Add(m_LabelIntensity);
            Controls.Add(m_LabelWavelength);
            Controls.Add(m_SliderLED);
            Controls.Add(m_CheckboxActive);

            m_LabelWavelength.Location = new Point(0, 0);
            m_LabelWavelength.Size = new Size(Width, 11);
            m_LabelWavelength.Text = "1";
            m_LabelWavelength.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelWavelength.Font = new System.Drawing.Font("UniversCond", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));


            m_LabelIntensity.Location = new Point(0, m_LabelWavelength.Bottom + 4);
            m_LabelIntensity.Size = new Size(Width, 11);
            m_LabelIntensity.Text = "0 %";
            m_LabelIntensity.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelIntensity.ForeColor = Color.DarkGray;

            m_SliderLED.AutoSize = false;
            m_SliderLED.Location = new Point(5, m_LabelIntensity.Bottom);
            m_SliderLED.Maximum = 100;
            m_SliderLED.Minimum = 0;
            m_SliderLED.Value = 0;
            m_SliderLED.Tag = 0;
            m_SliderLED.Orientation = Orientation.Vertical;
            m_SliderLED.Size = new Size(32, Height - m_SliderLED.Top - m_CheckboxActive.Height);
            m_SliderLED.TickFrequency = 10;
            m_SliderLED.ValueChanged += new EventHandler(OnValueChanged);
            m_SliderLED.MouseDown += new MouseEventHandler(m_SliderLED_MouseDown);
            m_SliderLED.MouseUp += new MouseEventHandler(m_SliderLED_MouseUp);

            // Placed just under the slider and not checked, matching m_bActive, which starts
            // false.
            m_CheckboxActive.Location = new Point(m_SliderLED.Left + 2, m_SliderLED.Bottom - 2);
            m_CheckboxActive.Checked = false;
            m_CheckboxActive.Click += new EventHandler(m_CheckboxActive_Click);
        }

        private void SetWavelengthText()
        {
            m_LabelWavelength.Text = m_nWavelength.ToString();
            m_LabelWavelength.Update();
        }

        public event EventHandler ValueChanged
        {
            add { m_ValueChanged += value; }
            remove { m_ValueChanged -= value; }
        }  
        public event EventHandler ActiveChanged
        {
            add { m_ActiveChanged += value; }
            remove { m_ActiveChanged -= value; }
        }    

        /// <summary>
        /// Runs on any change of the slider value, including one made through the Intensity setter.
        /// </summary>
        protected virtual void OnValueChanged(object sender, EventArgs e)
        {
            SetIntensityText();
            SendValueChangedEvent();
        }

        /// <summary>
        /// Reads Checked after the click has toggled it. This is the only place that raises
        /// ActiveChanged; the Active setter does not.
        /// </summary>
        protected void m_CheckboxActive_Click(object sender, EventArgs e)
        {
            m_bActive = m_CheckboxActive.Checked;
            m_SliderLED.Enabled = m_bActive;
            SendActiveChangedEvent();
        }

        protected void m_SliderLED_MouseUp(object sender, MouseEventArgs e)
        {
            m_bSliding = false;
        }

        protected void m_SliderLED_MouseDown(object sender, MouseEventArgs e)
        {
            m_bSliding = true;
        }

        protected void SendValueChangedEvent()
        {
            if (m_ValueChanged != null)
                m_ValueChanged(this, new EventArgs ());
        }       
        protected void SendActiveChangedEvent()
        {
            if (m_ActiveChanged != null)
                m_ActiveChanged(this, new EventArgs ());
        }

        /// <summary>
        /// A maximum of 1 or less is treated as on/off and shows no percent sign. With the default
        /// maximum of 100, a value of 42 shows "42 %".
        /// </summary>
        private void SetIntensityText()
        {
            m_LabelIntensity.Text = m_SliderLED.Value.ToString() + (m_SliderLED.Maximum <= 1 ? "" : " %");
            m_LabelIntensity.Update();
        }       
        /// <summary>
        /// Brings the check button and slider in line with m_bActive without raising ActiveChanged.
        /// </summary>
        private void SetActiveState()
        {
            m_CheckboxActive.Checked = m_bActive;
            m_SliderLED.Enabled = m_bActive;
        }


        /// <summary>
        /// Setting this moves the slider, which raises ValueChanged through OnValueChanged.
        /// </summary>
        public int Intensity
        {
            get
            { return m_SliderLED.Value; }

            set
            { m_SliderLED.Value = value; }
        }

        /// <summary>
        /// For updates coming from outside the control: no ValueChanged is raised. The value is
        /// dropped while the user is dragging, so it cannot pull the slider away from the user's
        /// hand.
        /// </summary>
        public int IntensityWithoutEvent
        {
            set
            {
                if (!m_bSliding)
                {
                    m_SliderLED.ValueWithoutEvent = value;
                    SetIntensityText();
                }
            }
        }

        public int Wavelength
        {
            get
            { return m_nWavelength; }
            set
            {   m_nWavelength = value;
                SetWavelengthText();
            }
        }

        public int ChannelNo
        {
            get
            { return m_nChannelNo; }
            set
            { m_nChannelNo = value; }
        }

        /// <summary>
        /// Setting this updates the check button and slider but raises no event.
        /// </summary>
        public bool Active
        {
            get
            { return m_bActive; }
            set
            { m_bActive = value; SetActiveState(); }
        }

        /// <summary>
        /// Fills the slider with a gradient running from this color to a darker shade of it.
        /// </summary>
        public Color LaserColor
        {
            get
            { return m_Color; }
            set
            {
                m_Color = value;
                m_SliderLED.GradientFillColor_1 = m_Color;
                m_SliderLED.GradientFillColor_2 = Draw.getDarkColor(m_Color, 120);
                m_SliderLED.ColorFiller = true;
                m_SliderLED.UseGradientFillColoring = true;

            }
        }

        /// <summary>
        /// The bottom-center of this control in screen coordinates, or (0,0) with no parent. With
        /// Left 10, Width 40 and Bottom 200, the point (30, 200) in the parent is converted.
        /// </summary>
        public Point ScreenPos
        {
            get
            {
                if (Parent != null)
                    return Parent.PointToScreen(new Point(Left + Width / 2, Bottom));
                else
                    return new Point(0, 0);
            }
        }

        public int Minimum
        {
            get
            { return m_SliderLED.Minimum; }
            set
            { m_SliderLED.Minimum = value; }
        }

        public int Maximum
        {
            get
            { return m_SliderLED.Maximum; }
            set
            { m_SliderLED.Maximum = value; }
        }

        /// <summary>
        /// Affects only the child controls; the panel's own Enabled is not changed. On enabling,
        /// EnableAllAControls first turns the slider on, then SetActiveState turns it off again
        /// unless the channel is active.
        /// </summary>
        public bool Enabled
        { 
            get
            { return m_bEnabled; } 
            set
            { m_bEnabled = value; EnableAllAControls(value);
            if (m_bEnabled) SetActiveState(); }
        }

        private void EnableAllAControls(bool bState)
        {

            m_SliderLED.Enabled = bState;
            // Only the check button is cleared, not m_bActive, so SetActiveState can restore it
            // later.
            if (!bState) m_CheckboxActive.Checked = false;     //make sure its unchecked
            m_CheckboxActive.Enabled = bState;
            m_LabelWavelength.Enabled = bState;
            m_LabelIntensity.Enabled = bState;

            // The color is derived from m_nWavelength at this moment; setting Wavelength later
            // does not recolor the slider until Enabled is set again.
            if (bState) LaserColor = Draw.GetColorFromWaveLength(m_nWavelength);
            else LaserColor = Color.LightGray;


        }
    }
}
