/*
 * Shows a widefield light source's intensity in a track bar and a text box, and lets the user
 * change it in either one. The track bar runs from 0 to max minus min, so its position is the
 * intensity's offset from the range minimum, and every conversion adds or subtracts m_nRangeMin.
 * UpdateData stores the server state node and shows its value. Scrolling or submitting text writes
 * the new intensity into that node and calls the observer's Update. SubmitValues uses the stored
 * node, so UpdateData has to run before a text submission.
 */
using System;
using System.Windows.Forms;
using System.Drawing;



using VelmeTro.GUI ;

namespace LASAF.Controls.IlluminationWFControls
{
    public partial class IlluminationWFLightSourceControl : UserControl, IlluminationWFControlInterface
    {
        #region Constants and Declarations

        protected const int BACKSPACE = 8;

        protected bool m_bEnableDividerDrawing = false;

        /// <summary>
        /// Stays -1 until SetIndex assigns a position.
        /// </summary>
        protected int m_nIndex = -1;

        protected HWServerConnection.ServerStateNode_WFLightSource m_lightsource = null;

        private SoftwarePatterns.IObserver m_Observer;

        private int m_nRangeMin;
        private int m_nRangeMax;

        #endregion

        #region Construction and Initializing

        public IlluminationWFLightSourceControl(string sName, int nRangeMin, int nRangeMax)
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();

            lmsLabel1.Text = sName;
            m_nRangeMin = nRangeMin;
            m_nRangeMax = nRangeMax;

            lmsLabelMin.Text = m_nRangeMin.ToString();
            lmsLabelMax.Text = m_nRangeMax.ToString();

            lmsTrackBar1.Minimum = 0;
            // Example: a range of 10..100 gives Maximum 90, and the next step sets TickFrequency
            // to 9.
            int nRange = m_nRangeMax - m_nRangeMin;
            lmsTrackBar1.Maximum = nRange;

            if (lmsTrackBar1.Maximum > 0)
            {
                lmsTrackBar1.TickFrequency = lmsTrackBar1.Maximum / 10;
            }
            // A range of 1 to 9 makes the integer division yield 0, so the tick spacing is raised
            // to 1.
            if ((lmsTrackBar1.TickFrequency == 0) && (nRange > 0))
            {
                lmsTrackBar1.TickFrequency = 1;
            }

            // An empty or inverted range (max <= min) leaves the track bar disabled.
            if (lmsTrackBar1.Minimum < lmsTrackBar1.Maximum)
            {
                lmsTrackBar1.Enabled = true;
            }
            else
            {
                lmsTrackBar1.Enabled = false;
            }
            lmsTrackBar1.ValueWithoutEvent = 0;

            // The box stays empty until UpdateData supplies a value.
            lmsTextBox1.Text = "";
            m_Observer = SoftwarePatterns.SubjectManager.CreateObserver(
                                                        "IlluminationWFLightSourceControl");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IlluminationWFControlInterface Members

        public void EnabledDividerDrawing(bool bEnable)
        {
            m_bEnableDividerDrawing = bEnable;
        }

        public int GetIndex()
        {
            return m_nIndex;
        }

        public void SetIndex(int nIndex)
        {
            m_nIndex = nIndex;
        }

        public void UpdateChannelData(HWServerConnection.ServerStateNode_CameraChannel channel)
        {
            // not used, but needed for interface definition
        }

        public void UpdateData(HWServerConnection.ServerStateNode_WFLightSource lightsource)
        {
            m_lightsource = lightsource;

            int nValue = lightsource.Intensity.Value;
            // Example: intensity 40 with a range minimum of 10 puts the tracker at 30.
            lmsTrackBar1.ValueWithoutEvent = nValue - m_nRangeMin;
            lmsTextBox1.Text = nValue.ToString();
        }

        #endregion

        #region Event-Handler

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (m_bEnableDividerDrawing)
            {
                // Draw Rectangle between the line/tracksliders. Its easily visible, but thin.
                Graphics g = e.Graphics;
                // A rectangle 1 pixel tall along the bottom edge serves as the divider line.
                g.DrawRectangle(Pens.DarkGray, 0, this.Height - 1, this.Width, 1);
            }
        }


        private bool IsValueInRange(int nValue)
        {
            // Moves the value into track bar coordinates. Both bounds are inclusive, so for
            // 10..100 the values 10 and 100 pass, and 9 and 101 fail.
            int nRangeToCheck = nValue - m_nRangeMin;

            if ((nRangeToCheck >= lmsTrackBar1.Minimum) &&
                (nRangeToCheck <= lmsTrackBar1.Maximum))
            {
                return true;
            }
            return false;
        }

        private void SubmitValues()
        {
            int nValue = -1;
            string s = lmsTextBox1.Text;
            try
            {
                // Non-numeric or overflowing text throws here and is handled in the catch block.
                nValue = Convert.ToInt32(s);
                if (IsValueInRange(nValue))
                {
                    int nDelta = nValue - m_nRangeMin;
                    lmsTrackBar1.ValueWithoutEvent = nDelta;
                    m_lightsource.Intensity.Value = nValue;
                    m_Observer.Update();
                }
                else
                {
                    // A rejected value is replaced by the track bar's current position, so the box
                    // never keeps input that was not applied.
                    nValue = lmsTrackBar1.Value + m_nRangeMin;
                    lmsTextBox1.Text = nValue.ToString();
                }
            }
            catch (Exception ex)
            {
                string tmp = ex.Message;
                // Parse failures restore the text the same way as out-of-range values.
                nValue = lmsTrackBar1.Value + m_nRangeMin;
                lmsTextBox1.Text = nValue.ToString();
            }
        }

        private void lmsTrackBar1_Scroll(object sender, EventArgs e)
        {
            // Scrolls made before the first UpdateData are ignored, because no node is stored yet.
            if (m_lightsource != null)
            {
                int nValue = lmsTrackBar1.Value;
                m_lightsource.Intensity.Value = nValue + m_nRangeMin;
                m_Observer.Update();
            }
        }

        private void lmsTextBox1_TextSubmitted(object sender, EventArgs e)
        {
            SubmitValues();
        }

        private void lmsTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only numeric characters and backspace reach the box. A minus sign is swallowed, so
            // negative values cannot be typed.
            if (!Char.IsNumber(e.KeyChar))
            {
                if (e.KeyChar != BACKSPACE)
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        #endregion
    }
}
