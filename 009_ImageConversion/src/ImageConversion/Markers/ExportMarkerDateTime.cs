/*
 * Draws a time stamp on an image. The stamp is either the image's own time, formatted with a
 * standard format string, or the time elapsed since a start time. Each draw measures the text and
 * asks the dock positioner for its top-left corner in the visible clip area. It then paints a
 * background box of that size and writes the text over it.
 */
using System;
using System.Drawing;

namespace ImageConversion.Markers
{
    public class ExportMarkerDateTime:ExportMarkerEntry
    {
        #region constructors

        public ExportMarkerDateTime()
        {
            // "G" is the general date and long time pattern, used until Format is set.
            m_format = "G";
        }

        #endregion

        #region data members

        /// <summary>
        /// Defaults to DateTime.MinValue, so relative mode needs StartTime set first or the span
        /// counts from that minimum.
        /// </summary>
        private DateTime m_startTime = DateTime.MinValue;
        protected DateTime m_imageTime;
        protected bool m_relativeTime;
        private string m_format;

        #endregion

        #region properties

        public DateTime StartTime
        {
            get { return m_startTime; }
            set { m_startTime = value; }
        }

        public DateTime ImageTime
        {
            get { return m_imageTime; }
            set { m_imageTime = value; }
        }

        public bool RelativeTime
        {
            get { return m_relativeTime; }
            set { m_relativeTime = value; }
        }

        public string Format
        {
            get { return m_format; }
            set { m_format = value; }
        }
        #endregion


        #region Overrides

        public override void Draw(Graphics g)
        {
            // Only the pen's brush is used, to colour the text; its width has no effect.
            using (Pen p = new Pen(m_color, 10.0f))
            {
                using (Font f = new Font("Arial", (float)m_fontSize))
                {

                    string text;
                    if (!m_relativeTime)
                    {
                        text = m_imageTime.ToString(m_format);
                    }
                    else
                    {
                        TimeSpan ts = m_imageTime - m_startTime;
                        text = TimeSpanToString(ts);
                    }
                    SizeF stringSize = g.MeasureString(text, f);
                    RectangleF r = g.VisibleClipBounds;
                    // The location is recomputed on every draw, so it follows the current clip
                    // size.
                    m_location = m_dockPositioner.Calculate(stringSize, r.Size);
                    Brush b = new SolidBrush(m_backColor);
                    g.FillRectangle(b, m_location.X, m_location.Y, (int)stringSize.Width, (int)stringSize.Height);
                    g.DrawString(text, f, p.Brush, m_location.X, m_location.Y);
                }
            }

        }

        private string TimeSpanToString(TimeSpan span)
        {
            string days = "";
            if (span.Days > 0)
            {
                // The day count appears only for spans of one full day or more.
                days = string.Format("{0:D}:", span.Days);
            }
            // For example, 1 day, 2 h, 3 min and 4.5 s gives "1:02:03:04.500".
            string s = String.Format("{0}{1}:{2}:{3}.{4}", days, span.Hours.ToString("00"),
                span.Minutes.ToString("00"),
                span.Seconds.ToString("00"),
                span.Milliseconds.ToString("000").Substring(0, 3));

            return s;
        }


        /// <summary>
        /// Nothing to release, because the pen and font exist only inside Draw.
        /// </summary>
        public override void Dispose()
        {

        }

        #endregion

        
    }
}
