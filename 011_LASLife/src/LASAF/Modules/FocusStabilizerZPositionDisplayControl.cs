/*
 * Draws a vertical gauge for a focus stabilizer's PSD readings inside a Panel. Setters store the
 * current, hold (set point), experiment and recall values and call Invalidate when a value
 * changes. OnPaint maps each value that lies inside [ZoneRangeMin, ZoneRangeMax] onto a gray axis
 * at x = 36 and draws a short horizontal tick, labelling the hold and experiment ticks. Beside the
 * axis it draws a small ladder of ZoneCountMax lines with triangular end caps that highlights the
 * current zone. The recall tick is purple only while its zone matches ZoneIdentifier. Pens,
 * brushes and the font are created once in the constructor and reused by every paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRABETIX;

namespace LASAF.Modules
{
    public class FocusStabilizerZPositionDisplayControl : Panel
    {
        /// <summary>
        /// Width in pixels of the hold tick, centred on the axis: 16 gives x from 28 to 44 when the
        /// axis is at 36.
        /// </summary>
        protected int m_SetPointMarkerWidth = 16;
        /// <summary>
        /// Width of the current-position tick, centred on the axis. The experiment and recall ticks
        /// start 3 pixels further left, so with 12 they run from x = 27 to 42.
        /// </summary>
        protected int m_MarkerWidth = 12;
        
        protected Pen m_penSystemLine;
        protected Pen m_penStoredPosLine;
        protected Pen m_penSetPointPosLine;
        protected Pen m_penZone;
        protected Pen m_penCurrentZone;
        protected Pen m_penZoneEnd;
        protected Pen m_penCurrentPosLine;
        protected Pen m_penExperimentPosLine;
        protected Pen m_penRecallPosLine;
        protected Pen m_penRecallPosLineInactive;
        protected Brush m_brushRed;
        protected Brush m_brushGreen;
        protected Brush m_brushBlack;
        protected Brush m_brushBlue;
        protected Brush m_brushPurple;
        protected Font m_fontCurPos;

        /// <summary>
        /// Inclusive PSD limits of the current zone. They decide which values get drawn and also
        /// set the vertical scale, with the minimum at the bottom of the axis.
        /// </summary>
        protected double m_dPSDRangeMin;
        protected double m_dPSDRangeMax;
        protected double m_dPSDCurrentValue = 0.0;
        protected double m_dPSDSetPointValue = 0.0;

        protected int m_nCurrentZoneIdentifier;

        /// <summary>
        /// The -1 start value is out of range only while the range minimum is above -1. IsValidPSD
        /// is the only test, so a range that includes -1 would draw these ticks.
        /// </summary>
        protected double m_dPSDExperimentValue = -1;
        protected double m_dPSDRecallValue = -1;
        /// <summary>
        /// Zone the recall value belongs to. It is compared with m_nCurrentZoneIdentifier to choose
        /// the purple or the gray recall tick.
        /// </summary>
        protected int m_nZoneForPSDRecallValue = -1;

        /// <summary>
        /// Texts drawn above and below the axis. GenerateRangeStrings sets them to "Max." and
        /// "Min." whenever the range or the zone changes.
        /// </summary>
        protected string m_sZoneRangeMin = "0.0";
        protected string m_sZoneRangeMax = "0.0";
        /// <summary>
        /// Per-zone offset subtracted in GenerateRangeStrings: zone 2 with a minimum of 20500 gives
        /// 500.
        /// </summary>
        protected int m_nZoneOffset =  10000;
        /// <summary>
        /// Number of lines in the zone ladder. Zones are numbered from 1 at the bottom up to this
        /// value at the top.
        /// </summary>
        protected int m_nZoneCountMax = 1;

        /// <summary>
        /// The minimum PSD for the current zone
        /// </summary>
        public double ZoneRangeMin
        {
            get
            {
                return m_dPSDRangeMin;
            }
            set
            {
                // Unlike the value setters, this does not call Invalidate, so a new range appears
                // only on the next repaint.
                m_dPSDRangeMin = value;
                GenerateRangeStrings();
            }
        }
        /// <summary>
        /// The maximum PSD for the current zone
        /// </summary>
        public double ZoneRangeMax
        {
            get
            {
                return m_dPSDRangeMax;
            }
            set
            {
                m_dPSDRangeMax = value;
                GenerateRangeStrings();
            }
        }
        /// <summary>
        /// The current PSD of the focus stabilizer
        /// </summary>
        public double PSDCurrentValue
        {
            get
            {
                return m_dPSDCurrentValue;
            }
            set
            {
                // Redraws only on an actual change, so repeated identical readings cause no
                // repaint.
                if (m_dPSDCurrentValue != value)
                {
                    m_dPSDCurrentValue = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// The set point PSD value of the focus stabilizer
        /// </summary>
        public double PSDSetPointValue
        {
            get
            {
                return m_dPSDSetPointValue;
            }
            set
            {
                if (m_dPSDSetPointValue != value)
                {
                    m_dPSDSetPointValue = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Experiment PSD value of the focus stabilizer
        /// </summary>
        public double PSDExperimentValue
        {
            get
            {
                return m_dPSDExperimentValue;
            }
            set
            {
                if(m_dPSDExperimentValue != value)
                {
                    m_dPSDExperimentValue = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Recall/Recently used PSD value of the focus stabilizer
        /// </summary>
        public double PSDRecallValue
        {
            get
            {
                return m_dPSDRecallValue;
            }
            set
            {
                if(m_dPSDRecallValue != value)
                {
                    m_dPSDRecallValue = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// The maximum zones (of PSD)
        /// </summary>
        public int ZoneCountMax
        {
            get
            {
                return m_nZoneCountMax;
            }
            set
            {
                // No repaint here: the ladder picks up the new count on the next paint. A count of
                // 0 or less hides the ladder.
                m_nZoneCountMax = value;
            }
        }
        /// <summary>
        /// The zone of PSD for the recall PSD value
        /// </summary>
        public int ZoneForPSDRecallValue
        {
            get
            {
                return m_nZoneForPSDRecallValue;
            }
            set
            {
                // Always repaints, because the recall tick's color depends on this zone.
                m_nZoneForPSDRecallValue = value;
                Invalidate();
            }
        }
        /// <summary>
        /// The current zone identifier
        /// </summary>
        public int ZoneIdentifier
        {
            get
            {
                return m_nCurrentZoneIdentifier;
            }
            set
            {
                // Changing the zone regenerates the labels and repaints, since both the ladder
                // highlight and the recall tick color depend on it.
                m_nCurrentZoneIdentifier = value;
                GenerateRangeStrings();
                Invalidate();
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public FocusStabilizerZPositionDisplayControl()
        {
            // These pens, brushes and the font live for the control's lifetime and are shared by
            // every OnPaint call.
            m_penSystemLine = new Pen(Color.Gray, 2.0f);
            m_penStoredPosLine = new Pen(Color.Blue, 2.0f);
            m_penSetPointPosLine = new Pen(Color.Green, 2.0f);
            m_penZone = new Pen(Color.LightGray, 1.0f);
            m_penRecallPosLineInactive = new Pen(Color.LightGray, 1.0f);
            m_penCurrentZone = new Pen(Color.Black, 1.0f);
            m_penZoneEnd = new Pen(Color.FromArgb(237,237,237), 1.0f);
            m_penCurrentPosLine = new Pen(Color.Brown, 1.0f);
            m_penExperimentPosLine = new Pen(Color.Blue, 1.0f);
            m_penRecallPosLine = new Pen(Color.Purple, 1.0f);
            m_brushGreen = new SolidBrush(Color.Green);
            m_brushRed = new SolidBrush(Color.Red);
            m_brushBlack = new SolidBrush(Color.Black);
            m_brushBlue = new SolidBrush(Color.Blue);
            m_brushPurple = new SolidBrush(Color.Purple);
            m_fontCurPos = new Font("Arial", 7);
        }
        /// <summary>
        /// OnPaint, draw the control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graph = e.Graphics;
            // Fixed layout: the zone ladder is centred near x = 11 (nPosX+2) and the axis sits at
            // x = 36. The 15-pixel margins above and below leave room for the Max. and Min.
            // labels.
            int nPosX = 9;
            int nMarginTop = 15;
            int nYLength = this.Height - nMarginTop * 2;
            int nMarginSysZ = 36;
            double dRangePSD = CalcPSDRange();
            // nCorr is the y of the axis bottom. Subtracting the scaled offset from it flips
            // screen y, so larger PSD values are drawn higher. Example: Height 130 gives nYLength
            // 100 and nCorr 115; with a range of 0..200, a value of 50 scales to 25 and lands at y
            // = 90.
            int nCorr = nMarginTop + nYLength;
            
            graph.DrawString(m_sZoneRangeMax, m_fontCurPos, m_brushBlack, 25, 1);
            graph.DrawString(m_sZoneRangeMin, m_fontCurPos, m_brushBlack, 25, this.Height-nMarginTop+2);
            graph.DrawLine(m_penSystemLine, nMarginSysZ, nMarginTop, nMarginSysZ, this.Height - nMarginTop);
            // A zero or negative span would divide by zero or invert the scale in
            // GetYDisplayCoordFromPSD, so in that case no value ticks are drawn. The axis, the
            // labels and the ladder are still drawn.
            if (dRangePSD > 0)
            {
                // Each tick is drawn only when its value lies inside the inclusive range.
                // Out-of-range readings are not drawn at all rather than being clamped to the
                // ends.
                if(IsValidPSD(m_dPSDSetPointValue) == true)
                {
                    int nPosY = nCorr - GetYDisplayCoordFromPSD(m_dPSDSetPointValue, nYLength, dRangePSD);
                    graph.DrawLine(m_penSetPointPosLine, nMarginSysZ - (m_SetPointMarkerWidth / 2), nPosY, nMarginSysZ + (m_SetPointMarkerWidth / 2), nPosY);
                    // The label x uses m_MarkerWidth, not the hold width, so the text starts at x
                    // = 47. It is raised 5 pixels to sit level with the tick.
                    graph.DrawString("Hold", m_fontCurPos, m_brushGreen, nMarginSysZ + (m_MarkerWidth / 2) + 5, nPosY - 5);
                }
                if (IsValidPSD(m_dPSDCurrentValue) == true)
                {
                    int nPosY = nCorr - GetYDisplayCoordFromPSD(m_dPSDCurrentValue, nYLength, dRangePSD);
                    graph.DrawLine(m_penCurrentPosLine, nMarginSysZ - (m_MarkerWidth / 2), nPosY, nMarginSysZ + (m_MarkerWidth / 2), nPosY);
                }
                if (IsValidPSD(m_dPSDExperimentValue) == true)
                {
                    int nPosY = nCorr - GetYDisplayCoordFromPSD(m_dPSDExperimentValue, nYLength, dRangePSD);
                    graph.DrawLine(m_penExperimentPosLine, nMarginSysZ - (m_MarkerWidth / 2)-3, nPosY, nMarginSysZ + (m_MarkerWidth / 2), nPosY);
                    graph.DrawString("Exp.", m_fontCurPos, m_brushBlue, nMarginSysZ + (m_MarkerWidth / 2)+8, nPosY-5);
                }
                if (IsValidPSD(m_dPSDRecallValue) == true)
                {
                    int nPosY = nCorr - GetYDisplayCoordFromPSD(m_dPSDRecallValue, nYLength, dRangePSD);
                    // The recall tick is purple only when it was recorded in the current zone.
                    // Otherwise it is drawn light gray at the same height.
                    if (IsValidZoneForRecallValue() == true)
                    {
                        graph.DrawLine(m_penRecallPosLine, nMarginSysZ - (m_MarkerWidth / 2) - 3, nPosY, nMarginSysZ + (m_MarkerWidth / 2), nPosY);
                    }
                    else
                    {
                        graph.DrawLine(m_penRecallPosLineInactive, nMarginSysZ - (m_MarkerWidth / 2) - 3, nPosY, nMarginSysZ + (m_MarkerWidth / 2), nPosY);
                    }
                }
            }
            // The ladder is drawn only when both the zone identifier and the zone count are
            // positive. This does not depend on whether the PSD range is valid.
            if ((m_nCurrentZoneIdentifier > 0) && (m_nZoneCountMax > 0)) 
            {
                Pen penZoneTop = m_penZone;
                Pen penZoneBottom = m_penZone;
                // End caps switch to the near-background color at the ends of the ladder. Zone 1
                // is the bottom, so its lower cap fades, and the top zone fades the upper cap;
                // with only one zone, both caps fade.
                if (m_nCurrentZoneIdentifier == 1)
                {
                    penZoneBottom = m_penZoneEnd;
                }
                if (m_nCurrentZoneIdentifier == m_nZoneCountMax)
                {
                    penZoneTop = m_penZoneEnd;
                }

                // top marker
                graph.DrawLine(penZoneTop, new Point(nPosX+2, nMarginTop), new Point(nPosX+2, nMarginTop)); 
                // Rows nMarginTop to nMarginTop+5 widen by one pixel per side on each row,
                // building an upward triangle from y 15 to 20.
                graph.DrawLine(penZoneTop, new Point(nPosX+1, nMarginTop+1), new Point(nPosX+3, nMarginTop+1));
                graph.DrawLine(penZoneTop, new Point(nPosX, nMarginTop+2), new Point(nPosX + 4, nMarginTop+2));
                graph.DrawLine(penZoneTop, new Point(nPosX-1, nMarginTop+3), new Point(nPosX + 5, nMarginTop+3));
                graph.DrawLine(penZoneTop, new Point(nPosX-2, nMarginTop+4), new Point(nPosX + 6, nMarginTop+4));
                graph.DrawLine(penZoneTop, new Point(nPosX-3, nMarginTop+5), new Point(nPosX + 7, nMarginTop+5));
                // zones
                int nPosXa =  nPosX-3;
                // Zone lines span 10 pixels, from x = 6 to 16.
                int nPosXe = nPosXa + 10;

                // The first zone line lands at y = 24 and each further one is 4 pixels lower, so
                // zone line i is at 20 + 4i.
                int x = 20;
                int dx = 4;
                for(int i=1; i<=m_nZoneCountMax; i++)
                {
                    x += dx;
                    Point pStart = new Point(nPosXa, x);
                    Point pEnd = new Point(nPosXe, x);

                    // Lines are laid out top-down but zones count bottom-up, hence the reversal.
                    // With 3 zones and zone 1 current, i = 3 is highlighted, which is the lowest
                    // line.
                    if (i == (m_nZoneCountMax + 1 - m_nCurrentZoneIdentifier))
                    {
                        graph.DrawLine(m_penCurrentZone, pStart, pEnd);
                    }
                    else
                    {
                        graph.DrawLine(m_penZone, pStart, pEnd);
                    }// end if - collor of line
                }// end for - draw all zones and the point for the current zone

                // The bottom cap begins 4 pixels below the last zone line, at 20 + 4(count+1), and
                // narrows to a point over 6 rows.
                x += dx;
                graph.DrawLine(penZoneBottom, new Point(nPosX-3, x), new Point(nPosX + 7, x));
                graph.DrawLine(penZoneBottom, new Point(nPosX-2, x+1), new Point(nPosX + 6, x+1));
                graph.DrawLine(penZoneBottom, new Point(nPosX-1, x+2), new Point(nPosX + 5, x+2));
                graph.DrawLine(penZoneBottom, new Point(nPosX, x+3), new Point(nPosX + 4, x+3));
                graph.DrawLine(penZoneBottom, new Point(nPosX+1, x+4), new Point(nPosX + 3, x+4));
                graph.DrawLine(penZoneBottom, new Point(nPosX+2, x+5), new Point(nPosX + 2, x+5));
            }
        }

        /// <summary>
        /// Checks whether the current PSD isValid Value.
        /// </summary>
        /// <param name="dPSDCurrentValue"></param>
        /// <returns>bool</returns>
        private bool IsValidPSD(double dPSDCurrentValue)
        {
            // Both limits are inclusive. A NaN value fails both comparisons and is treated as
            // invalid.
            if ((dPSDCurrentValue >= m_dPSDRangeMin) && (dPSDCurrentValue <= m_dPSDRangeMax))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks whether the recall PSD value isValid
        /// </summary>
        /// <returns>bool</returns>
        private bool IsValidZoneForRecallValue()
        {
            // A recall zone of -1 never matches a positive zone identifier, so such a recall tick
            // is drawn gray.
            if (m_nZoneForPSDRecallValue == m_nCurrentZoneIdentifier)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Calculate the PSD Range 
        /// </summary>
        /// <returns>The PSD Range</returns>
        protected double CalcPSDRange()
        {
            double dPSDRange = 0.0;

            // The result is negative when the maximum is below the minimum, and OnPaint treats
            // that like an empty range.
            dPSDRange = m_dPSDRangeMax - m_dPSDRangeMin;
            return dPSDRange;
        }
        /// <summary>
        /// Generated range string
        /// </summary>
        private void GenerateRangeStrings()
        {
            double dTempNumber = 0.0;

            // Subtracting zone × m_nZoneOffset gives the value relative to its zone. The label
            // finally kept is the fixed text assigned on the following line, and the same happens
            // for Max.
            dTempNumber = m_dPSDRangeMin - m_nCurrentZoneIdentifier * m_nZoneOffset;
            m_sZoneRangeMin = dTempNumber.ToString();
            m_sZoneRangeMin = "Min.";
            dTempNumber = m_dPSDRangeMax - m_nCurrentZoneIdentifier * m_nZoneOffset;
            m_sZoneRangeMax = dTempNumber.ToString();
            m_sZoneRangeMax = "Max.";
        }
        /// <summary>
        /// Gets the Y axis position from PSD
        /// </summary>
        /// <param name="dPSDValue"></param>
        /// <param name="nYLength"></param>
        /// <param name="dRangePSD"></param>
        /// <returns>The Y coordinate</returns>
        protected int GetYDisplayCoordFromPSD(double dPSDValue, int nYLength, double dRangePSD)
        {
            // Maps [min, max] linearly onto 0..nYLength pixels, and the int cast truncates toward
            // zero. Callers subtract the result from the axis bottom. The range must be non-zero,
            // which the dRangePSD > 0 check in OnPaint ensures.
            double dy = (dPSDValue - m_dPSDRangeMin) * nYLength / dRangePSD;

            return (int)dy;
        }
    } // class FocusStabilizerZPositionDisplayControl
}
