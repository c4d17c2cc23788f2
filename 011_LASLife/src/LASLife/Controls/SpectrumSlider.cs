/*
 * A vertical intensity slider is placed horizontally at a wavelength on a chart described by a
 * ScaleTransform, and paints the slice of visible spectrum that lies behind it. Setting Wavelength
 * moves the slider to the screen X of that wavelength. It also lays out a companion set of labels
 * (intensity above, index above that, wavelength below) and a check box under the wavelength
 * label, and recolours the fill. Each paint re-derives the wavelength range covered by the
 * control's own width and draws one darkened colour strip per integer wavelength, clipped to the
 * transform's world limits. A WhiteLaserTracker is created alongside and shares the transform and
 * index.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ImageProcessing;
using VelmeTro.General;
using VelmeTro.Drawing;
using VelmeTro.GUI;
using LASLife;
using CommonDataStructures;
using SoftwarePatterns;

namespace LASLife.Controls
{
    public class SpectrumSlider : RALVONOTrackBar
    {
        #region

        private int m_Wavelength;

        private WhiteLaserTracker m_HTracker;
        private LMSLabel m_LabelIntensity;
        private LMSLabel m_LabelIndex;
        private LMSLabel m_LabelWavelength;
        private LMSCheckBox m_CheckSlider;

        private int m_Index = -1;
        /// <summary>
        /// Defaults only; DrawSpectrum overwrites both on every paint with the wavelengths under
        /// the control's left and right edges, and GetPixelFromWavelength reads them afterwards.
        /// </summary>
        public int m_nMinimum = 400;
        public int m_nMaximum = 800;

        protected ScaleTransform m_Transform;

        private Color m_LaserColor;

        /// <summary>
        /// The light factor builds FillColor from LaserColor; the dark factor darkens each spectrum
        /// strip behind the track.
        /// </summary>
        private byte m_LightColorFactor = 100;
        private byte m_DarkColorFactor = 20;

        #endregion

        /// <summary>
        /// The transform is given to both the slider and its tracker, and ID becomes the index
        /// shown in the index label.
        /// </summary>
        public SpectrumSlider(ScaleTransform _Transform, int ID)
            : base()
        {
            UseOptimalSize = true;

            ShowFocus = false;
            TransparentBackround = false;
            Orientation = Orientation.Vertical;
            UseGradientFillColoring = false;
            ColorFiller = true;
            TransparentRangeBackground = true;
            Maximum = 100;
            TickFrequency = 10;
            this.ValueChanged += new EventHandler(OnIntensityValueChanged);

            m_Transform = _Transform;
            this.m_Index = ID;

            // The tracker's Parent is copied from this.Parent at this moment, so it gets whatever
            // parent the slider has during construction.
            CreateTracker();
            m_HTracker.Transform = _Transform;
            m_HTracker.Index = ID;

            CreateIntensityLabel();
            CreateWaveLengthLabel();
            CreateIndexLabel();
            CreateCheckBox();
        }

        /// <summary>
        /// Leaves m_Transform null, so SetScreenPosition and DrawSpectrum do nothing until
        /// Transform is set, and the index label shows -1 until Index is set.
        /// </summary>
        public SpectrumSlider()
            : base()
        {
            UseOptimalSize = true;

            ShowFocus = false;
            TransparentBackround = false;
            Orientation = Orientation.Vertical;
            UseGradientFillColoring = false;
            ColorFiller = true;
            TransparentRangeBackground = true;
            Maximum = 100;
            TickFrequency = 10;
            this.ValueChanged += new EventHandler(OnIntensityValueChanged);

            CreateTracker();

            CreateIntensityLabel();
            CreateWaveLengthLabel();
            CreateIndexLabel();
            CreateCheckBox();
        }

        /// <summary>
        /// Lays out the slider and its companions around the screen X of Wavelength. For example,
        /// with DrawingArea.Top 50 and x 300, the 32-wide intensity label lands at (284, 26) and
        /// the 30-wide index label at (285, 14).
        /// </summary>
        public void SetScreenPosition()
        {
            if (null != m_Transform)
            {
                int x;
                Rectangle rect = new Rectangle((int)m_Transform.DrawingArea.Left, (int)m_Transform.DrawingArea.Top, (int)m_Transform.DrawingArea.Width, (int)m_Transform.DrawingArea.Height);
                x = (int)m_Transform.TransWorldToScreen_X(Wavelength);
                Location = new Point(x - this.TrackerWidth / 2, rect.Top - this.TrackerHeight / 2 - 1);
                LabelIntensity.Location = new Point(x - LabelIntensity.Width / 2, rect.Top - 24);
                LabelIndex.Location = new Point(x - LabelIndex.Width / 2, rect.Top - 36);
                LabelWaveLength.Location = new Point(x - LabelWaveLength.Width / 2, rect.Bottom + 20);
                // Must follow the wavelength label's placement, because the check box is
                // positioned from LabelWaveLength.Bottom.
                Checker.Location = new Point(x - Checker.Width / 2, LabelWaveLength.Bottom + 2);
                // Makes the track span the full height of the drawing area.
                this.RangeLength = rect.Height + 1;
                // Going through the LaserColor setter also refreshes FillColor.
                LaserColor = Draw.GetColorFromWaveLength(Wavelength);
            }
        }

        /// <summary>
        /// Each BringToFront puts its control above the previous ones, so the slider itself ends up
        /// topmost.
        /// </summary>
        public void SetFirstInZOrder()
        {
            LabelWaveLength.BringToFront();
            LabelIndex.BringToFront();
            LabelIntensity.BringToFront();
            Checker.BringToFront();
            this.BringToFront();
        }

        public void CreateTracker()
        {
            m_HTracker = new WhiteLaserTracker();
            m_HTracker.Parent = this.Parent;
        }

        public LMSLabel CreateIntensityLabel()
        {
            m_LabelIntensity = new LMSLabel();
            m_LabelIntensity.TextAlign = ContentAlignment.TopLeft;
            m_LabelIntensity.AutoSize = false;
            m_LabelIntensity.Width = 32;
            m_LabelIntensity.Height = 15;
            m_LabelIntensity.TextAlign = ContentAlignment.TopCenter;
            // The label must already be assigned here, because SetIntensityText writes into
            // m_LabelIntensity.
            SetIntensityText();
            return m_LabelIntensity;
        }

        public LMSLabel CreateWaveLengthLabel()
        {
            m_LabelWavelength = new LMSLabel();
            m_LabelWavelength.Width = 20;
            m_LabelWavelength.Height = 12;
            m_LabelWavelength.TextAlign = ContentAlignment.TopCenter;
            return m_LabelWavelength;
        }

        public LMSLabel CreateIndexLabel()
        {
            m_LabelIndex = new LMSLabel();
            m_LabelIndex.AutoSize = false;
            m_LabelIndex.Width = 30;
            m_LabelIndex.Height = 12;
            m_LabelIndex.TextAlign = ContentAlignment.TopCenter;
            // Uses m_Index as it stands at creation; later changes arrive through the Index
            // setter.
            m_LabelIndex.Text = m_Index.ToString();
            return m_LabelIndex;
        }

        public LMSCheckBox CreateCheckBox()
        {
            m_CheckSlider = new LMSCheckBox();
            m_CheckSlider.AutoSize = false;
            m_CheckSlider.Width = 24;
            m_CheckSlider.Text = "";
            m_CheckSlider.Checked = false;
            m_CheckSlider.CheckedChanged += new EventHandler(OnCheckedChanged);
            return m_CheckSlider;
        }

        #region Properties

        /// <summary>
        /// Setting the transform also forwards it to the tracker, but it does not reposition the
        /// slider until SetScreenPosition runs.
        /// </summary>
        public ScaleTransform Transform
        {
            get
            {
                return m_Transform;
            }
            set
            {
                m_Transform = value;
                m_HTracker.Transform = value;
            }
        }

        public CheckBox Checker
        {
            get
            {
                return m_CheckSlider;
            }
        }

        public LMSLabel LabelIntensity
        {
            get
            {
                return m_LabelIntensity;
            }
        }

        public LMSLabel LabelWaveLength
        {
            get
            {
                return m_LabelWavelength;
            }
        }

        public LMSLabel LabelIndex
        {
            get
            {
                return m_LabelIndex;
            }
        }

        public WhiteLaserTracker Tracker
        {
            get
            {
                return m_HTracker;
            }
        }

        /// <summary>
        /// Keeps the field, the tracker's index and the index label text in step.
        /// </summary>
        public int Index
        {
            get
            {
                return m_Index;
            }
            set
            {
                m_Index = value;
                m_HTracker.Index = value;
                m_LabelIndex.Text = value.ToString();
            }
        }

        /// <summary>
        /// Updates the wavelength label and immediately re-lays out the slider and its companions;
        /// the tracker's own Wavelength is a separate value.
        /// </summary>
        public int Wavelength
        {
            get
            {
                return m_Wavelength;
            }
            set
            {
                m_Wavelength = value;
                m_LabelWavelength.Text = value.ToString();
                SetScreenPosition();
            }
        }

        public Color LaserColor
        {
            get
            {
                return m_LaserColor;
            }
            set
            {
                m_LaserColor = value;
                FillColor = Draw.getLightColor(m_LaserColor, m_LightColorFactor);
            }
        }

        /// <summary>
        /// Bottom-centre of the control in screen coordinates, or (0, 0) while it has no parent.
        /// </summary>
        public Point ScreenPos
        {
            get
            {
                if (null != this.Parent)
                {
                    return this.Parent.PointToScreen(new Point(this.Left + Width / 2, this.Bottom));
                }
                return new Point(0, 0);
            }
        }

        #endregion

        /// <summary>
        /// The spectrum is painted first so the base trackbar draws on top of it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            Rectangle r = ClientRectangle;
            DrawSpectrum(g, r);

            base.OnPaint(e);
        }

        /// <summary>
        /// Fills the track area with one strip per integer wavelength from the left to the right
        /// edge of the control. Where the control reaches beyond the transform's world limits, it
        /// greys the background and fits the strips into the part still inside the drawing area.
        /// </summary>
        protected void DrawSpectrum(Graphics g, Rectangle r)
        {
            try
            {
                if (m_Transform != null)
                {
                    int width = r.Width;
                    int xw = r.Width;
                    offset = 0;
                    bool bOutOfRange = false;

                    int nMin = m_nMinimum = (int)m_Transform.TransScreenToWorld_X(Location.X);
                    int nMax = m_nMaximum = (int)m_Transform.TransScreenToWorld_X(Location.X + r.Width);
                    // Skips drawing when both edges map to the same wavelength, which would divide
                    // by zero.
                    if (nMax - nMin != 0)
                    {
                        // Strip width per wavelength, plus one pixel so neighbouring strips
                        // overlap instead of leaving gaps. For example, a width of 20 over 10 nm
                        // gives 3 pixels.
                        float pixelToWavelength = (((float)xw / (float)(m_nMaximum - m_nMinimum)) + 1.0f);
                        int nCurrentValue = (int)m_Transform.TransScreenToWorld_X(Location.X + r.Width);
                        // The right edge is past the world maximum. It is clamped, and xw shrinks
                        // by how far the control sticks out: with Width 20, Right 410 and
                        // DrawingArea.Right 400, xw becomes 10.
                        if (nCurrentValue >= m_Transform.m_xmax)
                        {
                            g.FillRectangle(new SolidBrush(LMSColor.GrayWhite), ClientRectangle);
                            m_nMaximum = (int)m_Transform.m_xmax;
                            xw = r.Width - (this.Right - (int)m_Transform.DrawingArea.Right);
                            pixelToWavelength = ((float)xw / (float)(m_nMaximum - m_nMinimum));
                            width = xw;
                            nMax = m_nMaximum - 1;
                        }
                        nCurrentValue = (int)m_Transform.TransScreenToWorld_X(Location.X);
                        // Tested against m_nMaximum, which may already be clamped, so both edges
                        // can be clipped in one paint.
                        if (nCurrentValue <= m_Transform.m_xmin)
                        {
                            bOutOfRange = true;
                            g.FillRectangle(new SolidBrush(LMSColor.GrayWhite), ClientRectangle);
                            m_nMinimum = (int)m_Transform.m_xmin;
                            // Only the part from the drawing area's left edge is drawn. Strips
                            // shift right by offset: with Width 20, Right 105 and DrawingArea.Left
                            // 100, xw is 5 and offset is 15.
                            xw = this.Right - (int)m_Transform.DrawingArea.Left;
                            pixelToWavelength = ((float)xw / (float)(m_nMaximum - m_nMinimum));
                            offset = this.Width - xw;
                            width = offset;
                            nMin = m_nMinimum;
                        }

                        // Each brush is disposed inside the loop, so no brush outlives its strip.
                        for (int i = nMin; i <= nMax; i++)
                        {
                            float x = (float)GetPixelFromWavelength(i, xw) + offset;
                            Brush b = new SolidBrush(Draw.getDarkColor(Draw.GetColorFromWaveLength(i), m_DarkColorFactor));

                            g.FillRectangle(b, x, m_RectRange.Top, pixelToWavelength, m_RectRange.Height);
                            b.Dispose();
                        }
                        // Outlines the drawn strips in black. When the left edge is clipped, the
                        // vertical line sits at offset and the horizontal lines run from there to
                        // the right edge. Otherwise it closes the strips at width.
                        if (bOutOfRange)
                        {
                            g.DrawLine(new Pen(Color.Black), new Point(width, m_RectRange.Top), new Point(width, m_RectRange.Bottom));
                            g.DrawLine(new Pen(Color.Black), new Point((int)offset, m_RectRange.Top), new Point(r.Width, m_RectRange.Top));
                            g.DrawLine(new Pen(Color.Black), new Point((int)offset, m_RectRange.Bottom), new Point(r.Width, m_RectRange.Bottom));
                        }
                        else
                        {
                            g.DrawLine(new Pen(Color.Black), new Point(width, m_RectRange.Top), new Point(width, m_RectRange.Bottom));
                            g.DrawLine(new Pen(Color.Black), new Point(0, m_RectRange.Top), new Point(width, m_RectRange.Top));
                            g.DrawLine(new Pen(Color.Black), new Point(0, m_RectRange.Bottom), new Point(width, m_RectRange.Bottom));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(e.Message);
                dt.Trace();
            }
        }

        protected virtual void SetIntensityText()
        {
            m_LabelIntensity.Text = Value.ToString();
        }

        /// <summary>
        /// Despite its name, pixelsToWavelength is wavelength units per pixel. With a minimum of
        /// 400, a maximum of 410 and nWidth 20 it is 0.5, so wavelength 405 maps to
        /// ClientRectangle.Left + 10.
        /// </summary>
        private float GetPixelFromWavelength(int nWavelength, int nWidth)
        {
            double pixelsToWavelength = (double)(m_nMaximum - m_nMinimum) / (double)(nWidth);
            return ((float)(ClientRectangle.Left + (nWavelength - m_nMinimum) / pixelsToWavelength));
        }

        /// <summary>
        /// Keeps the intensity label showing the current Value.
        /// </summary>
        private void OnIntensityValueChanged(object sender, EventArgs e)
        {
            SetIntensityText();
        }

        private void OnCheckedChanged(object sender, EventArgs e)
        {
        }
    }
}
