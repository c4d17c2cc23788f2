/*
 * Draws a fixed text marker. It measures the string in the configured font and asks the dock
 * positioner for its top-left corner in the visible clip area. It then fills a background box of
 * the measured size and writes the text with the pen's brush.
 */
using System.Drawing;

namespace ImageConversion.Markers
{
    public class ExportMarkerText:ExportMarkerEntry
    {
        #region constructors

        public ExportMarkerText()
        {
            // Starts empty, so Draw before Text is set draws no text.
            m_text = string.Empty;
        }

        #endregion

        #region data members

        private string m_text;

        #endregion

        #region properties

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }
        #endregion


        #region Overrides

        public override void  Draw(Graphics g)
        {
 	        using(Pen p = new Pen(m_color,10.0f))
            {
                using(Font f = new Font("Arial",(float)m_fontSize))
                {
                    SizeF stringSize = g.MeasureString(m_text,f);
                    RectangleF r = g.VisibleClipBounds;
                    m_location = m_dockPositioner.Calculate(stringSize, r.Size);
                    Brush b = new SolidBrush(m_backColor);
                    g.FillRectangle(b, m_location.X, m_location.Y, stringSize.Width, stringSize.Height);
                    g.DrawString(m_text, f, p.Brush, m_location.X, m_location.Y);
                }
            }
        }

        /// <summary>
        /// Nothing to release, because the pen and font are disposed inside Draw.
        /// </summary>
        public override void Dispose()
        {
            
        }
        #endregion

        
    }
}
