/*
 * Builds and draws a scale bar for an image whose pixel size is known. Setting ImageWidth picks a
 * bar width in pixels and rounds the physical length it spans to a neat value. It then converts
 * that length back to pixels with tick positions and renders the bar into a cached bitmap, so Draw
 * only positions and paints that bitmap. PixelSize and the colours must be set before ImageWidth,
 * because the setter uses them at once. Draw needs ImageWidth to have been set so that the bitmap
 * exists.
 */
using System;
using System.Drawing;

namespace ImageConversion.Markers
{
    public class ExportMarkerMicron : ExportMarkerEntry,IDisposable
    {
        #region constructors

        public ExportMarkerMicron()
        {
            PixelSize = 0;
            m_scaleWidth = 0;
            m_scaleTicks = new System.Collections.ArrayList();

            m_units = "µm";
            // Pixel size times this multiplier gives micrometres, so the pixel size is in metres.
            m_multiplier = 1000000;
        }

        /// <summary>
        /// Restores micrometre units and an empty tick list, since the ImageWidth setter adds ticks
        /// to the current list and may switch to millimetres.
        /// </summary>
        public void Reset()
        {
            PixelSize = 0;
            m_scaleWidth = 0;
            m_scaleTicks = new System.Collections.ArrayList();

            m_units = "µm";
            m_multiplier = 1000000;
        }

        #endregion

        #region data members

        double m_pixelSize;
        int m_scaleWidth;
        double m_scaleMax;
        Bitmap m_bitmap;

        private System.Collections.ArrayList m_scaleTicks;
        private string m_units;
        private double m_multiplier;

        #endregion

        #region properties

        public double PixelSize
        {
            get { return m_pixelSize; }
            set { m_pixelSize = value; }
        }

        public int ImageWidth
        {
            // Returns the computed bar width in pixels, not the value that was set.
            get { return m_scaleWidth; }
            set
            {
                // dtermine scale length
                int divs = 5;
                // Starts from a fifth of the image and uses fewer divisions while the bar is under
                // 50 pixels: 200 gives 40, then 50 with four divisions, and 30 ends at 30 with
                // one.
                m_scaleWidth = value / divs;
                while (divs > 1 && (m_scaleWidth < 50 && m_scaleWidth < value))
                {
                    divs--;
                    m_scaleWidth = value / divs;
                }
                if (m_scaleWidth > value)
                {
                    divs++;
                    m_scaleWidth = value / divs;
                }
                // The order matters: the rounded length fixes the final pixel width and ticks,
                // which the bitmap needs.
                CalcScaleMax();
                CalcScaleLength();
                CreateBitmap();
            }
        }

        #endregion

        #region Overrides

        public override void  Draw(Graphics g)
        {
            RectangleF r = g.VisibleClipBounds;
            GraphicsUnit gu = GraphicsUnit.Pixel;
            RectangleF bitmapR = m_bitmap.GetBounds(ref gu);
             m_location = m_dockPositioner.Calculate(bitmapR.Size.ToSize(), r.Size );

            g.DrawImage(m_bitmap, m_location);
        }


        #endregion

        private void CalcScaleMax()
        {
            // find largest width
            double maxLength = m_pixelSize * m_multiplier * m_scaleWidth;

            double power = 0;
            double topnum = Math.Pow(10, power);
            
            // Finds the smallest power of ten not below the length, e.g. 100 for 100 µm or 10000
            // for 3000 µm.
            while (Math.Pow(10, power) < maxLength)
            {
                power++;
                topnum = Math.Pow(10, power);
            }

            
            // switch to millimetres for long scales
            if (power > 3)
            {
                // Lengths above 1000 µm are shown in millimetres; topnum still holds the
                // micrometre power, so the ratio below is unaffected.
                power -= 3;
                m_units = "mm";
                m_multiplier = 1000;
            }
            // When the length exceeds 1, this ratio lies above 0.1 and at most 1.
            topnum = maxLength / topnum;
            
            // Snaps the ratio to 1, 0.75, 0.5, 0.25 or 0.1; a ratio of 0.075 or less stays as it
            // is.
            if (topnum > 0.85)
            {
                topnum = 1;
            }
            else if (topnum > 0.6)
            {
                topnum = 0.75;
            }
            else if (topnum > 0.35)
            {
                topnum = 0.5;
            }
            else if (topnum > 0.15)
            {
                topnum = 0.25;
            }
            else if (topnum > 0.075)
            {
                topnum = 0.1;
            }
            // Example: 10 µm pixels over 300 pixels span 3000 µm, and the ratio 0.3 snaps to 0.25,
            // giving 2.5 mm.
            m_scaleMax = topnum * Math.Pow(10, power);
        }

        private void CalcScaleLength()
        {
            // Converts the rounded length back to pixels: 2.5 mm at 0.01 mm per pixel gives 250.
            m_scaleWidth = (int)( m_scaleMax / (m_pixelSize * m_multiplier));
            // Adds six ticks at fifths of the bar, with the last on pixel width−1 so it stays
            // inside the bitmap: 0, 50, 100, 150, 200 and 249 for 250.
            m_scaleTicks.Add(0);
            m_scaleTicks.Add((m_scaleWidth / 5));
            m_scaleTicks.Add(2 * m_scaleWidth / 5);
            m_scaleTicks.Add(3 * m_scaleWidth / 5);
            m_scaleTicks.Add(4 * m_scaleWidth / 5);
            m_scaleTicks.Add((m_scaleWidth - 1));
        }

                
        private void CreateBitmap()
        {
            int c = m_color.ToArgb() + 100;

            Color color = Color.FromArgb(c);
            color = m_backColor;

            // Height, pen width and font size all scale with the bar width; 250 gives height 83,
            // tick marks 4, pen 5 and font 25.
            int height = m_scaleWidth / 3;
            int tickmarkHeight = (int)(0.05 * height);


            using (Bitmap b = new Bitmap(m_scaleWidth, height))
            using (Graphics g = Graphics.FromImage(b))
            using (Pen p = new Pen(m_color, (float)(m_scaleWidth / 50)))
            using (Font f = new Font("Arial", (float)(m_scaleWidth / 10)))
            using (Pen p1 = new Pen(color, 100.0f))
            {
                GraphicsUnit gu = GraphicsUnit.Pixel;
                g.FillRectangle(p1.Brush, b.GetBounds(ref gu));

                // The baseline runs along the bottom pixel row, and the ticks rise from it.
                Point start = new Point(0, height - 1);
                Point end = new Point(m_scaleWidth - 1, height - 1);

                g.DrawLine(p, start, end);
                Point p1Point;
                Point p2Point;

                foreach (int tick in m_scaleTicks)
                {
                    p1Point = new Point(tick, start.Y);
                    p2Point = new Point(tick, start.Y - tickmarkHeight);
                    g.DrawLine(p, p1Point, p2Point);
                }

                string s = 0.ToString();
                SizeF stringSize = g.MeasureString(s, f);

                // Labels sit 2 pixels above the tick tops: "0" at the left, the rounded length
                // right-aligned with at most one decimal, and the units centred.
                Point text = new Point(0, height - tickmarkHeight - 2 - (int)stringSize.Height);
                g.DrawString(s, f, p.Brush, text.X, text.Y);

                s = m_scaleMax.ToString("0.#");
                stringSize = g.MeasureString(s, f);
                text = new Point(m_scaleWidth - (int)stringSize.Width, height - tickmarkHeight - 2 - (int)stringSize.Height);
                g.DrawString(s, f, p.Brush, text.X, text.Y);

                s = m_units;
                stringSize = g.MeasureString(s, f);
                text = new Point((m_scaleWidth - (int)stringSize.Width)/2, height - tickmarkHeight - 2 - (int)stringSize.Height);
                g.DrawString(s, f, p.Brush, text.X, text.Y);

                if (m_bitmap != null)
                {
                    m_bitmap.Dispose();
                    m_bitmap = null;
                }
                RectangleF r = new RectangleF(0, 0, m_scaleWidth, height);
                System.Drawing.Imaging.PixelFormat pf = b.PixelFormat;
                // A copy is kept because b is disposed when the using block ends.
                m_bitmap = b.Clone(r,pf);
            }
        }

        #region IDisposable Members

        public override void Dispose()
        {
            // Clearing the field makes a second Dispose call do nothing.
            if (m_bitmap != null)
            {
                m_bitmap.Dispose();
                m_bitmap = null;
            }
        }

        #endregion

        private class Interval
        {
            public double val;
            public int intervals;

            public Interval(double v, int i)
            {
                val = v;
                intervals = i;
            }
        }
    }
}
